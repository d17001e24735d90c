/*
 * Backs the checklist tab of a job being created or edited. It loads the checklists offered for
 * the parent view model's Job, keeps the chosen one in SelectedChecklist, and sends changes back
 * to the server. GetDataAsync needs ParentVm and its Job to be set first; it fills Checklists and
 * ChecklistNames as parallel lists, decides IsEditable from the job's current activity code, and
 * selects the job's checklist. Picking a name through ChecklistItemClickCommand saves the job with
 * that checklist straight away, while SaveChecklistAsync sends the feedback fields and the item
 * responses. Each successful server result replaces ParentVm.Job, the state all these methods
 * read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Velvivex.Core.Enums;
using Velvivex.Core.Exceptions;
using Velvivex.Core.Helpers;
using Velvivex.Core.Models;
using Velvivex.Core.Services;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace Velvivex.Core.ViewModels
{
    public class ChecklistViewModel : BaseSubViewModel
    {
        /// <summary>
        /// Owning view model; its Job is read by every server call here and replaced by each
        /// successful response, and InitData and GetDataAsync read its IsNew and set its HasSave.
        /// </summary>
        private CreateJobViewModel mParentVm;
        /// <summary>
        /// After GetDataAsync, index 0 holds the "--" placeholder and server results follow, so its
        /// indexes line up with ChecklistNames.
        /// </summary>
        private MvxObservableCollection<CheckList> mChecklists = new MvxObservableCollection<CheckList>();
        /// <summary>
        /// Built from Checklists in the same order, so the index of a name picks the matching
        /// checklist; with duplicate names, IndexOf resolves to the first match.
        /// </summary>
        private MvxObservableCollection<string> mChecklistNames = new MvxObservableCollection<string>();
        private bool mIsEditable;
        private string mWorkNumber;
        private CheckList mSelectedChecklist;
        private bool mIsFeedback;
        private string mClientsFeedback;
        private string mSiteObservationArrival;
        private string mJobDone;
        private string mPartReplacedQuantity;

        private MvxCommand<string> mChecklistItemClickCommand;
        private MvxCommand mClearChecklistClickCommand;
        private MvxCommand mResponseClickedCommand;

        /// <summary>
        /// Starts true; while it is true on Android, the next item click only resets it and
        /// returns, so that click neither selects nor saves. GetDataAsync sets it back to true when
        /// the selection already matches the job's checklist, and a failed item-click save does the
        /// same.
        /// </summary>
        private bool isFirstChecklistLoading = true;

        public ChecklistViewModel(
            IMvxNavigationService navigationService,
            IMessageboxService messageboxService,
            IPlatformService platformService,
            IProgressService progressService,
            IApiService apiService,
            ICacheService cacheService) :
            base(
                navigationService,
                messageboxService,
                platformService,
                progressService,
                apiService,
                cacheService)
        {
        }

        #region "Property"

        public CreateJobViewModel ParentVm
        {
            get => mParentVm;
            set
            {
                mParentVm = value;
                RaisePropertyChanged("ParentVm");
            }
        }

        public bool IsEditable
        {
            get => mIsEditable;
            set
            {
                mIsEditable = value;
                RaisePropertyChanged("IsEditable");
            }
        }

        public string WorkNumber
        {
            get => mWorkNumber;
            set
            {
                mWorkNumber = value;
                RaisePropertyChanged("WorkNumber");
            }
        }

        public MvxObservableCollection<CheckList> Checklists
        {
            get => mChecklists;
            set
            {
                mChecklists = value;
                RaisePropertyChanged("Checklists");
            }
        }

        public MvxObservableCollection<string> ChecklistNames
        {
            get => mChecklistNames;
            set
            {
                mChecklistNames = value;
                RaisePropertyChanged("ChecklistNames");
            }
        }

        /// <summary>
        /// The setter raises the change notification on every assignment, even when the value is
        /// unchanged.
        /// </summary>
        public CheckList SelectedChecklist
        {
            get => mSelectedChecklist;
            set
            {
                mSelectedChecklist = value;
                RaisePropertyChanged("SelectedChecklist");
            }
        }

        public bool IsFeedback
        {
            get => mIsFeedback;
            set
            {
                mIsFeedback = value;
                RaisePropertyChanged("IsFeedback");
            }
        }
        
        public string ClientsFeedback
        {
            get => mClientsFeedback;
            set
            {
                mClientsFeedback = value;
                RaisePropertyChanged("ClientsFeedback");
            }
        }

        public string SiteObservationArrival
        {
            get => mSiteObservationArrival;
            set
            {
                mSiteObservationArrival = value;
                RaisePropertyChanged("SiteObservationArrival");
            }
        }

        public string JobDone
        {
            get => mJobDone;
            set
            {
                mJobDone = value;
                RaisePropertyChanged("JobDone");
            }
        }

        public string PartReplacedQuantity
        {
            get => mPartReplacedQuantity;
            set
            {
                mPartReplacedQuantity = value;
                RaisePropertyChanged("PartReplacedQuantity");
            }
        }

        #endregion

        public override async Task Initialize()
        {
            await base.Initialize();
        }

        #region "Commands"

        /// <summary>
        /// Created on first read and cached, so a binding always gets the same instance; the
        /// command argument is the picked name.
        /// </summary>
        public MvxCommand<string> ChecklistItemClickCommand =>
            mChecklistItemClickCommand ?? (mChecklistItemClickCommand = new MvxCommand<string>(ChecklistItemClickAsync));

        /// <summary>
        /// Maps a picked name to a checklist and, if the tab is editable and online, calls
        /// UpdateJob with the stored job's fields but the checklist ID taken from
        /// SelectedChecklist. It is async void, so the command does not await it.
        /// </summary>
        private async void ChecklistItemClickAsync(string item)
        {
            // On other platforms the flag is neither checked nor reset here.
            if (isFirstChecklistLoading && mPlatformService.OS == OS.Droid)
            {
                isFirstChecklistLoading = false;
                return;
            }

            // The placeholder name clears the selection, and the save below then sends a null
            // checklist ID.
            if (item.Equals("--"))
            {
                SelectedChecklist = null;
            }
            else
            {
                // Example: with Checklists [--, A, B], picking "B" gives index 2 and selects B.
                var i = ChecklistNames.IndexOf(item);
                SelectedChecklist = Checklists[i];
            }

            // For read-only jobs only the local selection changes; no server call is made.
            if (IsEditable == false)
            {
                return;
            }

            // When offline, the selection stays changed locally but nothing is saved.
            if (NetworkConnectivity.HasInternetAccess == false)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }

            mPlatformService.ShowNetworkIndicator();
            mProgressService.ShowProgress();
            try
            {
                var job = this.ParentVm.Job;

                // A timestamp that formats at second precision as year 1, such as
                // default(DateTime), is sent as null; any later date passes through unchanged.
                var acknowledgementDateTime = job.AcknowledgementDateTime;
                if (acknowledgementDateTime is DateTime ackDT)
                {
                    if (ackDT.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss") == "0001-01-01T00:00:00")
                    {
                        acknowledgementDateTime = null;
                    }
                }
                // Apart from the checklist ID, every argument comes from the stored job, including
                // ClientsFeedback, SiteObservationArrival, JobDone and PartReplacedQuantity, not
                // the values edited in this view model.
                var rs = await mApiService.UpdateJob(
                    job.ObjectID,
                    job.ScheduledStartDateTime, job.ScheduledEndDateTime,
                    job.RequestorName, job.RequestorEmail, job.RequestorPhone, job.RequestorCellPhone,
                    job.Location?.ObjectID, job.LocationDescription,
                    job.Equipment?.ObjectID, job.Route?.ObjectID,
                    job.TypeOfWork?.ObjectID, job.TypeOfService?.ObjectID, job.TypeOfProblem?.ObjectID,
                    job.Priority.GetValueOrDefault(), job.WorkDescription, job.Remarks, job.JobUrgency?.ObjectID,
                    job.IsStateADhocUrgent.GetValueOrDefault(), job.IsEquipmentDown.GetValueOrDefault(), job.PercentageComplete.GetValueOrDefault(),
                    job.CauseOfProblem?.ObjectID, job.Resolution?.ObjectID, job.ResolutionDescription,
                    job.ActualTypeOfWork?.ObjectID, job.ActualTypeOfService?.ObjectID, job.ActualTypeOfProblem?.ObjectID,
                    job.ActualStartDateTime, job.ActualEndDateTime, job.IsVerifiedCompletion.GetValueOrDefault(),
                    acknowledgementDateTime, SelectedChecklist?.ObjectID, job.CheckListForSafety?.ObjectID,
                    job.SignatureURL,
                    job.SalesOrderNo, job.TaskComponent, job.ERPTicketID, job.ERPPRNumber,
                    job.ReportedDateTime, job.RequestorDepartment, job.RequestorSignatureID, job.Latitude.GetValueOrDefault(), job.Longitude.GetValueOrDefault(),
                    job.StreetNameByLongLat, job.JobCardSubmissionDateTime, job.ArrivalDateTime, job.BeforePictureID, job.AfterpictureID,
                    job.InventoryItemDescription, job.EquipmentDownStartDateTime, job.EquipmentDownEndDateTime,
                    job.Feedback, job.DefectCause,
                    job.BreakdownCode?.ObjectID, job.BreakdownSubCode?.ObjectID, job.ERPPriority?.ObjectID, job.ClientsFeedback, job.SiteObservationArrival, job.JobDone, job.PartReplacedQuantity, job.TMSCode
                    );
                // On success the returned job replaces the parent's job, and its checklist becomes
                // the selection.
                if (rs != null)
                {
                    Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Updated job successfully", 1500);
                    this.ParentVm.Job = rs;
                    SelectedChecklist = rs.CheckList;
                }
                else
                {
                    // A null result clears the selection and re-arms the first-click skip, so on
                    // Android the next click only resets the flag.
                    isFirstChecklistLoading = true;
                    SelectedChecklist = null;
                }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }

            // Reached after success, a null result or session expiry, and hides the indicators
            // shown before the try.
            mPlatformService.HideNetworkIndicator();
            mProgressService.HideProgress();
        }

        public MvxCommand ClearChecklistClickCommand =>
            mClearChecklistClickCommand ?? (mClearChecklistClickCommand = new MvxCommand(ClearChecklistClick));

        /// <summary>
        /// Clears only the local selection; no server call is made.
        /// </summary>
        private void ClearChecklistClick()
        {
            SelectedChecklist = null;
        }

        public MvxCommand ResponseClickedCommand =>
            mResponseClickedCommand ?? (mResponseClickedCommand = new MvxCommand(ResponseClicked));

        private void ResponseClicked()
        {
        }

        #endregion

        /// <summary>
        /// New jobs show "--" as the work number; existing jobs get theirs from GetDataAsync.
        /// </summary>
        public void InitData()
        {
            if (ParentVm.IsNew)
            {
                WorkNumber = "--";
            }
        }

        /// <summary>
        /// Refreshes the tab from ParentVm.Job: it copies display fields, decides editability, then
        /// reloads the checklists from the server. Passing false for hasProgress turns off the
        /// network and progress indicators so the caller can manage them.
        /// </summary>
        public async Task GetDataAsync(bool hasProgress = true)
        {
            // Without a job nothing is copied or loaded, and earlier values stay in place.
            if (ParentVm.Job == null)
            {
                return;
            }

            var job = ParentVm.Job;
            WorkNumber = job.ObjectNumber;
            ClientsFeedback = job.ClientsFeedback;
            SiteObservationArrival = job.SiteObservationArrival;
            JobDone = job.JobDone;
            PartReplacedQuantity = job.PartReplacedQuantity;
            // Enables UpdateFeedback, which returns false until this has been set.
            IsFeedback = true;
            // Without a current activity, IsEditable keeps its previous value.
            if (job.CurrentActivity != null)
            {
                var objectCode = job.CurrentActivity.CurrentActivityCode;
                // Only these six activity codes allow editing; any other code, null included,
                // makes the tab read-only.
                switch (objectCode)
                {
                    case "Queried":
                    case "Query":
                    case "Draft":
                    case "PendingAssignment":
                    case "PendingExecution":
                    case "PendingClosure":
                        IsEditable = true;
                        break;
                    default:
                        IsEditable = false;
                        break;
                }
            }

            // Saving is offered only for existing jobs that are editable.
            ParentVm.HasSave = !ParentVm.IsNew && IsEditable;

            // When offline, the fields and flags set above are kept but the lists are not
            // reloaded, so Checklists keeps its earlier contents.
            if (NetworkConnectivity.HasInternetAccess == false)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }

            if (hasProgress)
            {
                mPlatformService.ShowNetworkIndicator();
                mProgressService.ShowProgress();
            }

            try
            {
                // Both lists are rebuilt from scratch, with the placeholder first so that the name
                // "--" sits at index 0.
                Checklists.Clear();
                ChecklistNames.Clear();
                Checklists.Add(new CheckList() { ObjectName = "--" });
                var response = await mApiService.GetChecklistsForJob(ParentVm.Job.ObjectID, ParentVm.Job.Equipment?.ObjectID, ParentVm.Job.TypeOfWork?.ObjectID, ParentVm.Job.TypeOfService?.ObjectID);
                // A null or empty response leaves only the placeholder.
                if (response != null && response.List != null && response.List.Count > 0)
                {
                    Checklists.AddRange(response.List);
                }

                ChecklistNames.AddRange(Checklists.Select(item => item.ObjectName));
                // If the selection already equals the job's checklist (both null, or the same
                // ObjectID), the first-click flag is re-armed, so on Android the next item click
                // is ignored. When they differ the flag is left as it is.
                if (SelectedChecklist == null && ParentVm.Job.CheckList == null ||
                    SelectedChecklist != null && ParentVm.Job.CheckList != null && SelectedChecklist.ObjectID.Equals(ParentVm.Job.CheckList.ObjectID))
                {
                    isFirstChecklistLoading = true;
                }
                // The ChecklistNames setter was not used, so the property change is raised here by
                // hand.
                RaisePropertyChanged(() => ChecklistNames);
                // The job's own checklist object is assigned as is; it is not looked up in
                // Checklists.
                SelectedChecklist = ParentVm.Job.CheckList;
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }

            if (hasProgress)
            {
                mPlatformService.HideNetworkIndicator();
                mProgressService.HideProgress();
            }
        }

        /// <summary>
        /// Builds one response entry per item of the selected checklist, then saves the feedback
        /// fields and submits the entries. It is async void, so callers cannot await it. With no
        /// selection, only the feedback update runs.
        /// </summary>
        public async void SaveChecklistAsync(bool hasProgress = true)
        {
            List<Dictionary<string, object>> requestdata = null;
            // While requestdata stays null, no checklist submit is made below.
            if (SelectedChecklist != null)
            {
                requestdata = new List<Dictionary<string, object>>();
                foreach (var item in SelectedChecklist.CheckListItems)
                {
                    var json = new Dictionary<string, object>();
                    var selectedItemIds = new List<string>();
                    // IsMandatoryField is nullable; only the value 1 takes this branch.
                    if (item.IsMandatoryField != null && item.IsMandatoryField == 1)
                    {
                        // A null type counts as Textbox; Textbox and any other type not listed add
                        // no IDs, so only the remarks are sent.
                        switch (item.CheckListType ?? CheckListType.Textbox)
                        {
                            case CheckListType.SingleChoice:
                            case CheckListType.Dropdown:
                                if (string.IsNullOrEmpty(item.SelectedItemID) == false)
                                {
                                    selectedItemIds.Add(item.SelectedItemID);
                                }
                                break;
                            case CheckListType.Multichoice:
                                if (item.SelectedItemIDs != null && item.SelectedItemIDs.Count > 0)
                                {
                                    selectedItemIds.AddRange(item.SelectedItemIDs);
                                }
                                break;
                        }
                    }
                    else
                    {
                        switch (item.CheckListType ?? CheckListType.Textbox)
                        {
                            case CheckListType.SingleChoice:
                            case CheckListType.Dropdown:
                                if (string.IsNullOrEmpty(item.SelectedItemID) == false)
                                {
                                    selectedItemIds.Add(item.SelectedItemID);
                                }
                                break;
                            case CheckListType.Multichoice:
                                if (item.SelectedItemIDs != null)
                                {
                                    selectedItemIds.AddRange(item.SelectedItemIDs);
                                }
                                break;
                        }
                    }
                    // Example: a dropdown item answered with R1 gives ChecklistItemID set to the
                    // item's ObjectID, ChecklistResponseIDs set to [R1], and Remarks set to the
                    // item's text.
                    json.Add("ChecklistItemID", item.ObjectID);
                    json.Add("ChecklistResponseIDs", selectedItemIds);
                    json.Add("Remarks", item.Remarks);
                    requestdata.Add(json);
                }
            }

            // The offline check comes after the payload is built, so an offline save drops it and
            // sends nothing.
            if (NetworkConnectivity.HasInternetAccess == false)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }

            if (hasProgress)
            {
                mPlatformService.ShowNetworkIndicator();
                mProgressService.ShowProgress();
            }

            try
            {
                // Feedback is saved first with its indicators off; on success it replaces
                // ParentVm.Job, whose ObjectID the submit then uses.
                bool checker = await UpdateFeedback(false);
                if (requestdata != null)
                {
                    var rs = await mApiService.SubmitChecklist(ParentVm.Job.ObjectID, requestdata);
                    // A successful submit counts as success even when the feedback update returned
                    // false; a null result keeps the feedback outcome.
                    if (rs != null)
                    {
                        ParentVm.Job = rs;
                        checker = true;
                    }
                }

                // The toast appears only when at least one call succeeded and the indicators are
                // on.
                if (checker && hasProgress)
                {
                    mMessageboxService.ShowToast("Submitted!", 1500);
                }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }

            if (hasProgress)
            {
                mPlatformService.HideNetworkIndicator();
                mProgressService.HideProgress();
            }
        }

        /// <summary>
        /// Sends the four feedback fields held here, together with the rest of the stored job,
        /// through UpdateJob. It returns true only when the server returns a job, which then
        /// replaces ParentVm.Job.
        /// </summary>
        public async Task<bool> UpdateFeedback(bool hasProgress)
        {
            // Nothing is sent until GetDataAsync has set IsFeedback.
            if (IsFeedback == false)
            {
                return false;
            }

            if (hasProgress)
            {
                mPlatformService.ShowNetworkIndicator();
                mProgressService.ShowProgress();
            }

            try
            {
                var job = this.ParentVm.Job;
                var acknowledgementDateTime = job.AcknowledgementDateTime;
                if (acknowledgementDateTime is DateTime ackDT)
                {
                    if (ackDT.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss") == "0001-01-01T00:00:00")
                    {
                        acknowledgementDateTime = null;
                    }
                }
                // Unlike the item-click save, this call takes the checklist ID from the stored job
                // and the feedback fields from this view model.
                var rs = await mApiService.UpdateJob(
                    job.ObjectID,
                    job.ScheduledStartDateTime, job.ScheduledEndDateTime,
                    job.RequestorName, job.RequestorEmail, job.RequestorPhone, job.RequestorCellPhone,
                    job.Location?.ObjectID, job.LocationDescription,
                    job.Equipment?.ObjectID, job.Route?.ObjectID,
                    job.TypeOfWork?.ObjectID, job.TypeOfService?.ObjectID, job.TypeOfProblem?.ObjectID,
                    job.Priority.GetValueOrDefault(), job.WorkDescription, job.Remarks, job.JobUrgency?.ObjectID,
                    job.IsStateADhocUrgent.GetValueOrDefault(), job.IsEquipmentDown.GetValueOrDefault(), job.PercentageComplete.GetValueOrDefault(),
                    job.CauseOfProblem?.ObjectID, job.Resolution?.ObjectID, job.ResolutionDescription,
                    job.ActualTypeOfWork?.ObjectID, job.ActualTypeOfService?.ObjectID, job.ActualTypeOfProblem?.ObjectID,
                    job.ActualStartDateTime, job.ActualEndDateTime, job.IsVerifiedCompletion.GetValueOrDefault(),
                    acknowledgementDateTime, job.CheckList?.ObjectID, job.CheckListForSafety?.ObjectID,
                    job.SignatureURL,
                    job.SalesOrderNo, job.TaskComponent, job.ERPTicketID, job.ERPPRNumber,
                    job.ReportedDateTime, job.RequestorDepartment, job.RequestorSignatureID, job.Latitude.GetValueOrDefault(), job.Longitude.GetValueOrDefault(),
                    job.StreetNameByLongLat, job.JobCardSubmissionDateTime, job.ArrivalDateTime, job.BeforePictureID, job.AfterpictureID,
                    job.InventoryItemDescription, job.EquipmentDownStartDateTime, job.EquipmentDownEndDateTime,
                    job.Feedback, job.DefectCause,
                    job.BreakdownCode?.ObjectID, job.BreakdownSubCode?.ObjectID, job.ERPPriority?.ObjectID, ClientsFeedback, SiteObservationArrival, JobDone, PartReplacedQuantity, job.TMSCode
                    );
                if (rs != null)
                {
                    ParentVm.Job = rs;

                    // The indicators are hidden before the early return, because this path skips
                    // the shared hide block below.
                    if (hasProgress)
                    {
                        mPlatformService.HideNetworkIndicator();
                        mProgressService.HideProgress();
                    }
                    return true;
                }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }

            if (hasProgress)
            {
                mPlatformService.HideNetworkIndicator();
                mProgressService.HideProgress();
            }

            // Reached on a null result or session expiry.
            return false;
        }
    }
}

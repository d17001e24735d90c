/*
 * Lets the user pick a safety checklist for the parent job, and submits that checklist's answers.
 * GetDataAsync fills Checklists with a "--" placeholder followed by the server's checklists, and
 * fills ChecklistNames in the same order for the picker. ChecklistItemClickAsync maps a picked
 * name back to a checklist and, when the job is editable, sends the whole job to the server with
 * that checklist's ID. SaveChecklistAsync turns the selected checklist's items into response
 * dictionaries and submits them. Every method reads or replaces ParentVm.Job, so ParentVm must be
 * set before any of them runs.
 */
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
    /// <summary>
    /// A sub view model that works on the job owned by ParentVm rather than on data of its own.
    /// </summary>
    public class ChecklistForSafetyViewModel : BaseSubViewModel
    {
        /// <summary>
        /// Every service goes straight to the base class, which supplies the mPlatformService,
        /// mApiService and similar fields used below.
        /// </summary>
        public ChecklistForSafetyViewModel(
            IMvxNavigationService navigationService,
            IMessageboxService messageboxService,
            IPlatformService platformService,
            IProgressService progressService,
            IApiService apiService,
            ICacheService cacheService)
            : base(
                navigationService,
                messageboxService,
                platformService,
                progressService,
                apiService,
                cacheService)
        {
        }

        #region Properties

        private CreateJobViewModel mParentVm;

        /// <summary>
        /// The owning job view model, which supplies Job, IsNew and HasSave; no method here checks
        /// it for null.
        /// </summary>
        public CreateJobViewModel ParentVm
        {
            get { return mParentVm; }
            set
            {
                mParentVm = value;
                RaisePropertyChanged(() => ParentVm);
            }
        }

        private bool mIsEditable;

        /// <summary>
        /// GetDataAsync sets this from the job's activity code; ChecklistItemClickAsync reads it to
        /// decide whether a picker change is sent to the server.
        /// </summary>
        public bool IsEditable
        {
            get { return mIsEditable; }
            set
            {
                mIsEditable = value;
                RaisePropertyChanged(() => IsEditable);
            }
        }

        private string mWorkNumber;

        /// <summary>
        /// Shows "--" for a new job (InitData) and otherwise the job's ObjectNumber (GetDataAsync).
        /// </summary>
        public string WorkNumber
        {
            get { return mWorkNumber; }
            set
            {
                mWorkNumber = value;
                RaisePropertyChanged(() => WorkNumber);
            }
        }

        private MvxObservableCollection<CheckList> mChecklists = new MvxObservableCollection<CheckList>();

        /// <summary>
        /// Index 0 is always the "--" placeholder, which has no ObjectID; the list runs parallel to
        /// ChecklistNames, so a name's index is its checklist's index.
        /// </summary>
        public MvxObservableCollection<CheckList> Checklists
        {
            get { return mChecklists; }
            set
            {
                mChecklists = value;
                RaisePropertyChanged(() => Checklists);
            }
        }

        private MvxObservableCollection<string> mChecklistNames = new MvxObservableCollection<string>();

        /// <summary>
        /// The picker's item source, rebuilt from Checklists' ObjectName values in the same order.
        /// </summary>
        public MvxObservableCollection<string> ChecklistNames
        {
            get { return mChecklistNames; }
            set
            {
                mChecklistNames = value;
                RaisePropertyChanged(() => ChecklistNames);
            }
        }

        private CheckList mSelectedChecklist;

        /// <summary>
        /// Null means no checklist; it is never set to the placeholder entry.
        /// </summary>
        public CheckList SelectedChecklist
        {
            get { return mSelectedChecklist; }
            set
            {
                mSelectedChecklist = value;
                RaisePropertyChanged(() => SelectedChecklist);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Only runs the base initialization; checklist data is loaded later through GetDataAsync.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();
        }

        #region ChecklistItemClickCommand
        private MvxCommand<string> mChecklistItemClickCommand;
        /// <summary>
        /// Created once on first access; the picker passes the chosen display name as the
        /// parameter.
        /// </summary>
        public MvxCommand<string> ChecklistItemClickCommand => mChecklistItemClickCommand ??
            (mChecklistItemClickCommand = new MvxCommand<string>(ChecklistItemClickAsync));

        // this flag is created because when screen loads, it immediately call ClickedCommand
        private bool isFirstChecklistLoading = true;
        /// <summary>
        /// Resolves the picked name to a checklist, then, if editable, saves it onto the job
        /// through a full job update and takes the server's checklist back.
        /// </summary>
        private async void ChecklistItemClickAsync(string item)
        {
            // This applies only on Android; GetDataAsync and a failed update set the flag true
            // again, so the next call there is dropped too.
            if (isFirstChecklistLoading && mPlatformService.OS == OS.Droid)
            {
                isFirstChecklistLoading = false;
                return;
            }

            // The "--" placeholder clears the selection, and its null ObjectID is what gets sent
            // below.
            if (item.Equals("--"))
            {
                SelectedChecklist = null;
            }
            else
            {
                // IndexOf returns the first match, so when two checklists share a name the earlier
                // one is selected.
                var index = ChecklistNames.IndexOf(item);

                SelectedChecklist = Checklists[index];
            }

            // The local selection has already changed even when nothing is saved.
            if (!IsEditable)
            {
                // do not proceed if is not editable
                return;
            }

            // Hidden again after the try/catch, on success, on a null result and after a session
            // expiry.
            mPlatformService.ShowNetworkIndicator();
            mProgressService.ShowProgress();

            try
            {
                Job job = ParentVm.Job;

                // A default DateTime formats as "0001-01-01T00:00:00". That value is treated as
                // unset and sent as null, while any real timestamp is passed through unchanged.
                var completionDateTime = job.AcknowledgementDateTime;
                if (completionDateTime.HasValue)
                {
                    if (completionDateTime.Value.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss") == "0001-01-01T00:00:00")
                    {
                        completionDateTime = null;
                    }
                }

                // Every field is copied from the current job, and only the argument after
                // job.CheckList comes from SelectedChecklist. Related objects are reduced to their
                // ObjectID or null, and nullable numbers and flags become 0 or false through
                // GetValueOrDefault.
                var updateJob = await mApiService.UpdateJob(
                    job.ObjectID,
                    job.ScheduledStartDateTime,
                    job.ScheduledEndDateTime,
                    job.RequestorName,
                    job.RequestorEmail,
                    job.RequestorPhone,
                    job.RequestorCellPhone,
                    job.Location == null ? null : job.Location.ObjectID,
                    job.LocationDescription,
                    job.Equipment == null ? null : job.Equipment.ObjectID,
                    job.Route == null ? null : job.Route.ObjectID,
                    job.TypeOfWork == null ? null : job.TypeOfWork.ObjectID,
                    job.TypeOfService == null ? null : job.TypeOfService.ObjectID,
                    job.TypeOfProblem == null ? null : job.TypeOfProblem.ObjectID,
                    job.Priority.GetValueOrDefault(),
                    job.WorkDescription,
                    job.Remarks,
                    job.JobUrgency == null ? null : job.JobUrgency.ObjectID,
                    job.IsStateADhocUrgent.GetValueOrDefault(),
                    job.IsEquipmentDown.GetValueOrDefault(),
                    job.PercentageComplete.GetValueOrDefault(),
                    job.CauseOfProblem == null ? null : job.CauseOfProblem.ObjectID,
                    job.Resolution == null ? null : job.Resolution.ObjectID,
                    job.ResolutionDescription,
                    job.ActualTypeOfWork == null ? null : job.ActualTypeOfWork.ObjectID,
                    job.ActualTypeOfService == null ? null : job.ActualTypeOfService.ObjectID,
                    job.ActualTypeOfProblem == null ? null : job.ActualTypeOfProblem.ObjectID,
                    job.ActualStartDateTime,
                    job.ActualEndDateTime,
                    job.IsVerifiedCompletion.GetValueOrDefault(),
                    completionDateTime,
                    job.CheckList == null ? null : job.CheckList.ObjectID,
                    SelectedChecklist == null ? null : SelectedChecklist.ObjectID,
                    job.SignatureURL,
                    job.SalesOrderNo,
                    job.TaskComponent,
                    job.ERPTicketID,
                    job.ERPPRNumber,
                    job.ReportedDateTime,
                    job.RequestorDepartment,
                    job.RequestorSignatureID,
                    job.Latitude.GetValueOrDefault(),
                    job.Longitude.GetValueOrDefault(),
                    job.StreetNameByLongLat,
                    job.JobCardSubmissionDateTime,
                    job.ArrivalDateTime,
                    job.BeforePictureID,
                    job.AfterpictureID,
                    job.InventoryItemDescription,
                    job.EquipmentDownStartDateTime,
                    job.EquipmentDownEndDateTime,
                    job.Feedback,
                    job.DefectCause,
                    job.BreakdownCode == null ? null : job.BreakdownCode.ObjectID,
                    job.BreakdownSubCode == null ? null : job.BreakdownSubCode.ObjectID,
                    job.ERPPriority == null ? null : job.ERPPriority.ObjectID,
                    job.ClientsFeedback,
                    job.SiteObservationArrival,
                    job.JobDone,
                    job.PartReplacedQuantity,
                    job.TMSCode);

                if (updateJob != null)
                {
                    Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Updated job successfully", 1500);
                    // The parent's job is replaced wholesale, so the other sub view models reading
                    // ParentVm.Job see the server's copy.
                    ParentVm.Job = updateJob;

                    // update checklist as selected item because there might be FormID attached to the checklist
                    SelectedChecklist = updateJob.CheckListForSafety;
                }
                else
                {
                    // The job is left unchanged, the selection is cleared and the Android skip
                    // flag is set again.
                    isFirstChecklistLoading = true;
                    SelectedChecklist = null;
                }
            }
            catch (SessionExpiredException)
            {
                // After the base class handles the expiry, execution continues to hide the
                // indicators.
                HandleSessionExpiredAsync();
            }

            mPlatformService.HideNetworkIndicator();
            mProgressService.HideProgress();
        }
        #endregion

        #region ClearChecklistClickCommand
        private MvxCommand mClearChecklistClickCommand;
        public MvxCommand ClearChecklistClickCommand => mClearChecklistClickCommand ??
            (mClearChecklistClickCommand = new MvxCommand(ClearChecklistClick));

        /// <summary>
        /// Clears only the local selection; nothing is sent to the server until a later update or
        /// save.
        /// </summary>
        private void ClearChecklistClick()
        {
            SelectedChecklist = null;
        }
        #endregion

        #region ResponseClickedCommand
        private MvxCommand mResponseClickedCommand;
        public MvxCommand ResponseClickedCommand => mResponseClickedCommand ??
            (mResponseClickedCommand = new MvxCommand(ResponseClicked));

        /// <summary>
        /// Does nothing; the command runs without effect.
        /// </summary>
        private void ResponseClicked()
        {

        }
        #endregion

        /// <summary>
        /// Existing jobs get their number from GetDataAsync instead, so this touches WorkNumber
        /// only for new jobs.
        /// </summary>
        public void InitData()
        {
            if (ParentVm.IsNew)
            {
                WorkNumber = "--";
            }
        }

        /// <summary>
        /// Returns at once with no job. It sets the job number and editability, then reloads the
        /// checklist choices, unless offline, and selects the job's current safety checklist.
        /// </summary>
        public async Task GetDataAsync(bool hasProgress = true)
        {
            if (ParentVm.Job == null)
            {
                return;
            }

            var job = ParentVm.Job;

            WorkNumber = job.ObjectNumber;

            if (job.CurrentActivity != null)
            {
                // The listed activity codes make the checklist editable and any other code locks
                // it; with no CurrentActivity, IsEditable keeps its previous value.
                switch (job.CurrentActivity.CurrentActivityCode)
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

            // Save is offered only for jobs that already exist and are editable, so a new job
            // never shows it.
            ParentVm.HasSave = !ParentVm.IsNew && IsEditable;

            // Editability and the job number are already set when offline; only the checklist
            // lists keep their previous contents.
            if (!NetworkConnectivity.HasInternetAccess)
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
                // Both lists are emptied and the placeholder goes in first. For example, a server
                // result of A, B gives Checklists and ChecklistNames of "--", A, B.
                Checklists.Clear();
                ChecklistNames.Clear();

                Checklists.Add(new CheckList { ObjectName = "--" });

                var result = await mApiService.GetChecklistsForSafety(
                    ParentVm.Job.ObjectID,
                    ParentVm.Job.Equipment == null ? null : ParentVm.Job.Equipment.ObjectID,
                    ParentVm.Job.TypeOfWork == null ? null : ParentVm.Job.TypeOfWork.ObjectID,
                    ParentVm.Job.TypeOfService == null ? null : ParentVm.Job.TypeOfService.ObjectID);

                // A null or empty result leaves only the placeholder as a choice.
                if (result != null && result.List != null && result.List.Count > 0)
                {
                    Checklists.AddRange(result.List);
                }

                ChecklistNames.AddRange(Checklists.Select(item => item.ObjectName));

                // When the current selection already matches the job's, either both null or the
                // same ObjectID, the flag is set again so the next Android call to
                // ChecklistItemClickAsync returns early; otherwise it keeps its value.
                if ((SelectedChecklist == null && ParentVm.Job.CheckListForSafety == null) ||
                    (SelectedChecklist != null && ParentVm.Job.CheckListForSafety != null &&
                    SelectedChecklist.ObjectID.Equals(ParentVm.Job.CheckListForSafety.ObjectID)))
                {
                    isFirstChecklistLoading = true;
                }

                // Announced after both lists are complete, before the job's checklist is selected.
                RaisePropertyChanged(() => ChecklistNames);
                // This is the job's own checklist object, not an element of Checklists.
                SelectedChecklist = ParentVm.Job.CheckListForSafety;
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
        /// Needs a selected checklist. It builds one payload entry per checklist item and, if
        /// online, submits them and replaces the parent job with the result; as async void, callers
        /// cannot await it.
        /// </summary>
        public async void SaveChecklistAsync(bool hasProgress = true)
        {
            if (SelectedChecklist == null)
            {
                mMessageboxService.ShowToast("Please select a checklist first", 1500);
                return;
            }

            List<Dictionary<string, object>> checklistItems = new List<Dictionary<string, object>>();

            foreach (var item in SelectedChecklist.CheckListItems)
            {
                Dictionary<string, object> checklistItem = new Dictionary<string, object>();
                List<string> checklistResponseIDs = new List<string>();

                // Both branches give the same result: Text and Numeric items send their single
                // non-empty SelectedItemID, MultiSelect items send all SelectedItemIDs, and other
                // types send an empty list. No item is rejected here.
                if (item.IsMandatoryField == (int)CheckListFieldIndicator.Yes)
                {
                    switch (item.CheckListType)
                    {
                        case (int)CheckListType.Text:
                        case (int)CheckListType.Numeric:
                            if (!string.IsNullOrEmpty(item.SelectedItemID))
                            {
                                checklistResponseIDs.Add(item.SelectedItemID);
                            }
                            break;

                        case (int)CheckListType.MultiSelect:
                            if (item.SelectedItemIDs != null && item.SelectedItemIDs.Count > 0)
                            {
                                checklistResponseIDs.AddRange(item.SelectedItemIDs);
                            }
                            break;
                    }
                }
                else
                {
                    switch (item.CheckListType)
                    {
                        case (int)CheckListType.Text:
                        case (int)CheckListType.Numeric:
                            if (!string.IsNullOrEmpty(item.SelectedItemID))
                            {
                                checklistResponseIDs.Add(item.SelectedItemID);
                            }
                            break;

                        case (int)CheckListType.MultiSelect:
                            if (item.SelectedItemIDs != null)
                            {
                                checklistResponseIDs.AddRange(item.SelectedItemIDs);
                            }
                            break;
                    }
                }

                // An unanswered item still goes out, with an empty ChecklistResponseIDs list.
                checklistItem.Add("ChecklistItemID", item.ObjectID);
                checklistItem.Add("ChecklistResponseIDs", checklistResponseIDs);
                checklistItem.Add("Remarks", item.Remarks);

                checklistItems.Add(checklistItem);
            }

            // The payload is built before this check, so going offline discards it without sending
            // anything.
            if (!NetworkConnectivity.HasInternetAccess)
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
                var updateChecklistResult = await mApiService.SubmitChecklistForSafety(
                    ParentVm.Job.ObjectID,
                    checklistItems);

                // A null result leaves the job unchanged and shows no message.
                if (updateChecklistResult != null)
                {
                    ParentVm.Job = updateChecklistResult;

                    if (hasProgress)
                    {
                        // The toast appears only in the progress mode, so silent callers get no
                        // confirmation.
                        mMessageboxService.ShowToast("Submitted!", 1500);
                    }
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
        #endregion
    }
}

/*
 * Drives a job's safety-checklist tab under a parent CreateJobViewModel, whose Job it reads and
 * replaces. GetDataAsync works out editability from the job's activity code, fills Checklists with
 * a "--" placeholder plus the server's checklists, mirrors their names into ChecklistNames for a
 * picker, and sets SelectedChecklist from the job. When the picker reports a name,
 * ChecklistItemClickAsync maps it back to a checklist by index and, if editable, resends the whole
 * job through UpdateJob with the new checklist id. SaveChecklistAsync flattens the selected
 * checklist's responses into dictionaries and submits them. The load and click paths share
 * isFirstChecklistLoading, which makes the click path ignore one item event on Android.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;

using velvivex.core.Models;
using velvivex.core.Exceptions;
using velvivex.core.Services;
using velvivex.core.Messengers;

using Plugin.Connectivity;
using Plugin.Settings;

using Newtonsoft.Json;
using MvvmCross.Platform;


namespace velvivex.core.ViewModels
{
    public class ChecklistForSafetyViewModel : BaseSubViewModel
    {
        #region Fields

        private string mWorkNumber;
        private CreateJobViewModel mParentVm;
        private bool mIsEditable;
        /// <summary>
        /// Kept index-aligned with ChecklistNames: index 0 is the "--" placeholder, and the names
        /// are built from this list in the same order.
        /// </summary>
        private MvxObservableCollection<CheckList> mChecklists = new MvxObservableCollection<CheckList>();
        /// <summary>
        /// Picker names; a position here is used directly as a position in Checklists, so the two
        /// lists must be rebuilt together.
        /// </summary>
        private MvxObservableCollection<string> mChecklistNames = new MvxObservableCollection<string>();
        private CheckList mSelectedChecklist;
        /// <summary>
        /// Starts true. It is cleared by the first Android item event, and set back to true by
        /// GetDataAsync when the job's checklist matches the current selection, and by UpdateJob
        /// returning null.
        /// </summary>
        private bool isFirstChecklistLoading = true;

        #endregion


        public ChecklistForSafetyViewModel(IMvxNavigationService navigationService, IMessageboxService messageboxService, IPlatformService platformService, IProgressService progressService, IApiService apiService, ICacheService cacheService) 
            : base(navigationService, messageboxService, platformService, progressService, apiService, cacheService)
        {
        }


        #region Binding Properties

        /// <summary>
        /// Must be set before InitData, GetDataAsync or any command runs, since they dereference it
        /// without a null check.
        /// </summary>
        public CreateJobViewModel ParentVm
        {
            get
            {
                return this.mParentVm;
            }
            set
            {
                this.mParentVm = value;
                this.RaisePropertyChanged(() => ParentVm);
            }
        }

        /// <summary>
        /// Set by GetDataAsync from the job's activity code; when false, a picker choice changes
        /// only the local selection and nothing is sent.
        /// </summary>
        public bool IsEditable
        {
            get
            {
                return this.mIsEditable;
            }
            set
            {
                this.mIsEditable = value;
                this.RaisePropertyChanged(() => IsEditable);
            }
        }

        public string WorkNumber
        {
            get
            {
                return this.mWorkNumber;
            }
            set
            {
                this.mWorkNumber = value;
                this.RaisePropertyChanged(() => WorkNumber);
            }
        }

        public MvxObservableCollection<CheckList> Checklists
        {
            get
            {
                return this.mChecklists;
            }
            set
            {
                this.mChecklists = value;
                this.RaisePropertyChanged(() => Checklists);
            }
        }

        public MvxObservableCollection<string> ChecklistNames
        {
            get
            {
                return this.mChecklistNames;
            }
            set
            {
                this.mChecklistNames = value;
                this.RaisePropertyChanged(() => ChecklistNames);
            }
        }

        public CheckList SelectedChecklist
        {
            get
            {
                return this.mSelectedChecklist;
            }
            set
            {
                this.mSelectedChecklist = value;
                this.RaisePropertyChanged(() => SelectedChecklist);
            }
        }

        #endregion


        #region Base members

        public override async Task Initialize()
        {
            await base.Initialize();            
        }

        #endregion


        #region Commands

        private MvxCommand<string> mChecklistItemClickCommand;
        public MvxCommand<string> ChecklistItemClickCommand
        {
            get
            {
                // The command is created on first access and the same instance is returned
                // afterwards.
                return mChecklistItemClickCommand ?? (mChecklistItemClickCommand = new MvxCommand<string>(ChecklistItemClickAsync));
            }
        }

        /// <summary>
        /// Receives the picked name rather than the checklist. It resolves the name to a CheckList,
        /// then, when editable, sends the full job with that checklist as its safety checklist and
        /// takes the server's reply as the new job state.
        /// </summary>
        private async void ChecklistItemClickAsync(string item)
        {
            // On Android, while the flag is set, the event only clears the flag; the selection and
            // the job stay as they were.
            if (isFirstChecklistLoading && mPlatformService.OS == Enums.eOS.Android)
            {
                isFirstChecklistLoading = false;
                return;
            }
            // "--" is the placeholder name inserted by GetDataAsync and means no checklist.
            if (item.Equals("--"))
            {
                SelectedChecklist = null;
            }
            else
            {
                // With duplicate names, IndexOf returns the first match, so the first checklist
                // with that name is chosen.
                var index = ChecklistNames.IndexOf(item);
                SelectedChecklist = Checklists[index];
            }

            if (!IsEditable) return;

            // Show a network indicator
            mPlatformService.ShowNetworkIndicator();

            // Show a progressing indicator
            bool chk = mProgressService.ShowProgress();
            // If the progress indicator cannot be shown, the update is not sent.
            if (!chk) return;

            // Call api to update the job
            try
            {
                // Every job field is sent back as it stands; the only value taken from this view
                // model is the selected checklist's id.
                var job = ParentVm.Job;
                var acknowledgementDateTime = job.AcknowledgementDateTime;
                // The quoted separators fix the format regardless of culture. An unset DateTime
                // (year 1, midnight) formats as "0001-01-01T00:00:00" and is therefore sent as
                // null instead of a real timestamp.
                if (acknowledgementDateTime.HasValue && acknowledgementDateTime.Value.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss") == "0001-01-01T00:00:00") acknowledgementDateTime = null;
                // Reference fields are sent as their ObjectID or null. Nullable numbers and flags
                // go through GetValueOrDefault, so a null Priority is sent as 0 and a null
                // IsEquipmentDown as false.
                var res = await mApiService.UpdateJob(
                    job.ObjectID, job.ScheduledStartDateTime, job.ScheduledEndDateTime,
                    job.RequestorName, job.RequestorEmail, job.RequestorPhone, job.RequestorCellPhone,
                    job.Location == null ? null : job.Location.ObjectID, job.LocationDescription,
                    job.Equipment == null ? null : job.Equipment.ObjectID,
                    job.Route == null ? null : job.Route.ObjectID,
                    job.TypeOfWork == null ? null : job.TypeOfWork.ObjectID,
                    job.TypeOfService == null ? null : job.TypeOfService.ObjectID,
                    job.TypeOfProblem == null ? null : job.TypeOfProblem.ObjectID,
                    job.Priority.GetValueOrDefault(), job.WorkDescription, job.Remarks,
                    job.JobUrgency == null ? null : job.JobUrgency.ObjectID,
                    job.IsStateADhocUrgent.GetValueOrDefault(), job.IsEquipmentDown.GetValueOrDefault(),
                    job.PercentageComplete.GetValueOrDefault(),
                    job.CauseOfProblem == null ? null : job.CauseOfProblem.ObjectID,
                    job.Resolution == null ? null : job.Resolution.ObjectID,
                    job.ResolutionDescription,
                    job.ActualTypeOfWork == null ? null : job.ActualTypeOfWork.ObjectID,
                    job.ActualTypeOfService == null ? null : job.ActualTypeOfService.ObjectID,
                    job.ActualTypeOfProblem == null ? null : job.ActualTypeOfProblem.ObjectID,
                    job.ActualStartDateTime, job.ActualEndDateTime, 
                    job.IsVerifiedCompletion.GetValueOrDefault(), acknowledgementDateTime,
                    job.CheckList == null ? null : job.CheckList.ObjectID,
                    SelectedChecklist == null ? null : SelectedChecklist.ObjectID,
                    job.SignatureURL, job.SalesOrderNo, job.TaskComponent, job.ERPTicketID,
                    job.ERPPRNumber, job.ReportedDateTime, job.RequestorDepartment,
                    job.RequestorSignatureID, job.Latitude.GetValueOrDefault(), job.Longitude.GetValueOrDefault(),
                    job.StreetNameByLongLat, job.JobCardSubmissionDateTime, job.ArrivalDateTime,
                    job.BeforePictureID, job.AfterpictureID, job.InventoryItemDescription,
                    job.EquipmentDownStartDateTime, job.EquipmentDownEndDateTime,
                    job.Feedback, job.DefectCause, job.BreakdownCode == null ? null : job.BreakdownCode.ObjectID,
                    job.BreakdownSubCode == null ? null : job.BreakdownSubCode.ObjectID,
                    job.ERPPriority == null ? null : job.ERPPriority.ObjectID, job.ClientsFeedback,
                    job.SiteObservationArrival, job.JobDone, job.PartReplacedQuantity, job.TMSCode);
                // Check data
                if (res != null)
                {
                    // Show toast
                    Mvx.Resolve<IMessageboxService>().ShowToast("Updated job successfully", 1500);
                    // The parent's job is replaced with the server copy. The selection follows the
                    // server's CheckListForSafety, which may not be the same CheckList instance as
                    // the entry in Checklists.
                    ParentVm.Job = res;
                    SelectedChecklist = res.CheckListForSafety;
                }
                else
                {
                    // On a null reply the selection is cleared and the flag is set again, so on
                    // Android the next item event is ignored.
                    isFirstChecklistLoading = true;
                    SelectedChecklist = null;
                }
            }
            catch (SessionExpiredException ex)
            {
                // Execution continues past the catch, so the indicators below are still hidden
                // after a session expiry.
                HandleSessionExpiredAsync();
            }

            // Hide network indicator
            mPlatformService.HideNetworkIndicator();

            // Hide the progress
            mProgressService.HideProgress();
        }

        private MvxCommand mClearChecklistClickCommand;
        public MvxCommand ClearChecklistClickCommand
        {
            get
            {
                return mClearChecklistClickCommand ?? (mClearChecklistClickCommand = new MvxCommand(ClearChecklistClick));
            }
        }

        /// <summary>
        /// Changes only the local selection; no request is made and ParentVm.Job is untouched.
        /// </summary>
        private void ClearChecklistClick()
        {
            SelectedChecklist = null;
        }


        private MvxCommand mResponseClickedCommand;
        public MvxCommand ResponseClickedCommand
        {
            get
            {
                return mResponseClickedCommand ?? (mResponseClickedCommand = new MvxCommand(ResponseClicked));
            }
        }

        private void ResponseClicked()
        {
        }


        #endregion


        #region Methods

        /// <summary>
        /// For a new job WorkNumber shows "--"; for an existing one it keeps its value until
        /// GetDataAsync sets it from the job.
        /// </summary>
        public void InitData()
        {
            if (ParentVm.IsNew)
            {
                WorkNumber = "--";
            }
        }

        /// <summary>
        /// Sets WorkNumber, IsEditable and the parent's HasSave from the job, then reloads the
        /// checklist choices from the server and selects the job's current safety checklist. With
        /// hasProgress false, no indicators are shown or hidden.
        /// </summary>
        public async Task GetDataAsync(bool hasProgress = true)
        {
            if (ParentVm.Job == null) return;

            var data = ParentVm.Job;
            WorkNumber = data.ObjectNumber;

            // If CurrentActivity is null, IsEditable keeps whatever value it had before.
            if (data.CurrentActivity != null)
            {
                switch (data.CurrentActivity.CurrentActivityCode)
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
            // Save is offered only for an existing job that is editable, e.g. IsNew false and code
            // "Draft" gives true.
            ParentVm.HasSave = !ParentVm.IsNew && IsEditable;

            // The editability flags above are set even when offline; offline, the lists and
            // selection are left unchanged.
            if (!CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }

            if (hasProgress)
            {
                // Show a network indicator
                mPlatformService.ShowNetworkIndicator();

                // Show a progressing indicator
                bool chk = mProgressService.ShowProgress();
                // If the progress indicator cannot be shown, the lists are not reloaded.
                if (!chk) return;
            }

            // Call api to get data
            try
            {
                // The lists are cleared and the placeholder is added before the await, so the
                // picker always has a "--" entry, even when the server returns nothing.
                Checklists.Clear();
                ChecklistNames.Clear();
                Checklists.Add(new CheckList() { ObjectName = "--" });
                var res = await mApiService.GetChecklistsForSafety(ParentVm.Job.ObjectID, ParentVm.Job.Equipment == null ? null : ParentVm.Job.Equipment.ObjectID,
                    ParentVm.Job.TypeOfWork == null ? null : ParentVm.Job.TypeOfWork.ObjectID,
                    ParentVm.Job.TypeOfService == null ? null : ParentVm.Job.TypeOfService.ObjectID);
                // Check data
                if (res != null && res.List != null && res.List.Count > 0)
                {
                    Checklists.AddRange(res.List);
                }

                // Names are projected from Checklists in order, so ChecklistNames[i] is the name
                // of Checklists[i], which ChecklistItemClickAsync relies on.
                ChecklistNames.AddRange(Checklists.Select(item => item.ObjectName));

                // && binds tighter than ||. The flag is set when both values are null, or both are
                // set with equal ObjectIDs, e.g. selected "A" and job "A"; in those cases the
                // assignment below leaves the selected checklist the same.
                if (SelectedChecklist == null && ParentVm.Job.CheckListForSafety == null
                    || SelectedChecklist != null && ParentVm.Job.CheckListForSafety != null
                    && SelectedChecklist.ObjectID.Equals(ParentVm.Job.CheckListForSafety.ObjectID))
                {
                    isFirstChecklistLoading = true;
                }
                    
                // Raised explicitly because the collection instance is reused; only its contents
                // changed.
                RaisePropertyChanged(() => ChecklistNames);
                SelectedChecklist = ParentVm.Job.CheckListForSafety;
            }
            catch (SessionExpiredException ex)
            {
                HandleSessionExpiredAsync();
            }

            if (hasProgress)
            {
                // Hide network indicator
                mPlatformService.HideNetworkIndicator();

                // Hide the progress
                mProgressService.HideProgress();
            }
        }

        /// <summary>
        /// Declared async void, so callers cannot await it. It validates the selection, builds the
        /// payload offline-first, then checks connectivity and submits. With hasProgress false, no
        /// indicators or success toast are shown.
        /// </summary>
        public async void SaveChecklistAsync(bool hasProgress = true)
        {
            if (SelectedChecklist == null)
            {
                mMessageboxService.ShowToast("Please select a checklist first", 1500);
                return;
            }
            var checklistItems = new List<Dictionary<string, object>>();
            // Each checklist item becomes one dictionary holding its id, its response ids and its
            // remarks.
            foreach (var item in SelectedChecklist.CheckListItems)
            {
                var checkItem = new Dictionary<string, object>();

                var selectedItemIDs = new List<string>();
                // IsMandatoryField is treated as mandatory only when it has the value 1; a null or
                // any other number takes the else branch.
                if (item.IsMandatoryField.HasValue && item.IsMandatoryField.Value == 1)
                {
                    // A null CheckListType is mapped to 5, which matches no case, so that item is
                    // sent with an empty response list. Types 0 and 1 read the single
                    // SelectedItemID, and type 2 reads the list SelectedItemIDs.
                    switch (item.CheckListType ?? 5)
                    {
                        case 0:
                        case 1:
                            if (!string.IsNullOrEmpty(item.SelectedItemID))
                            {
                                selectedItemIDs.Add(item.SelectedItemID);
                            }
                            break;
                        case 2:
                            if (item.SelectedItemIDs != null && item.SelectedItemIDs.Count > 0)
                            {
                                selectedItemIDs.AddRange(item.SelectedItemIDs);
                            }
                            break;
                    }
                }
                else
                {
                    switch (item.CheckListType ?? 5)
                    {
                        case 0:
                        case 1:
                            if (!string.IsNullOrEmpty(item.SelectedItemID))
                            {
                                selectedItemIDs.Add(item.SelectedItemID);
                            }
                            break;
                        case 2:
                            if (item.SelectedItemIDs != null)
                            {
                                selectedItemIDs.AddRange(item.SelectedItemIDs);
                            }
                            break;
                    }
                }

                checkItem.Add("ChecklistItemID", item.ObjectID);
                checkItem.Add("ChecklistResponseIDs", selectedItemIDs);
                checkItem.Add("Remarks", item.Remarks);
                checklistItems.Add(checkItem);
            }

            // The payload is built before this check, so offline nothing is sent and the built
            // list is discarded.
            if (!CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }

            if (hasProgress)
            {
                // Show a network indicator
                mPlatformService.ShowNetworkIndicator();

                // Show a progressing indicator
                bool chk = mProgressService.ShowProgress();
                if (!chk) return;
            }

            try
            {
                // A non-null reply replaces the parent's job; a null reply leaves it unchanged and
                // shows no message.
                var jobData = await mApiService.SubmitChecklistForSafety(ParentVm.Job.ObjectID, checklistItems);
                if (jobData != null)
                {
                    ParentVm.Job = jobData;
                    if (hasProgress)
                    {
                        mMessageboxService.ShowToast("Submitted!", 1500);
                    }
                }
            }
            catch (SessionExpiredException ex)
            {
                HandleSessionExpiredAsync();
            }

            if (hasProgress)
            {
                // Hide network indicator
                mPlatformService.HideNetworkIndicator();

                // Hide the progress
                mProgressService.HideProgress();
            }
        }

        #endregion

    }
}

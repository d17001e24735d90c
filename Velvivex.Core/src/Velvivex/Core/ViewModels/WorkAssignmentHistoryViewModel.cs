/*
 * Drives a job's work-assignment-history tab inside a parent CreateJobViewModel: it shows the
 * technician movement history and the Start, Break, Final End and OMS buttons, and sends each of
 * those actions to the API. Every action follows the same path. It checks the job, GPS and
 * internet, shows progress, calls the API, then refreshes the parent's job and reloads this tab
 * through GetDataAsync, which also recomputes which buttons show. Final End (when OMS is offered)
 * and OMS both go through a breakdown popup first. The mIsOMSPressed flag, set by the button
 * handler, decides how SubmitClickAsync validates the popup and which action it runs after saving
 * the job. ParentVm and View must be set, and InitData run to fill the pickers, before the
 * commands are used.
 */
using Velvivex.Core.Exceptions;
using Velvivex.Core.Helpers;
using Velvivex.Core.Messengers;
using Velvivex.Core.Models;
using Velvivex.Core.Services;
using Velvivex.Core.ViewModels.Items;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Velvivex.Core.ViewModels
{
    public class WorkAssignmentHistoryViewModel : BaseSubViewModel
    {
        /// <summary>
        /// Set to true by ChangedOMSClick and to false by ChangedStopClick; SubmitClickAsync reads
        /// it to pick the required popup fields and to choose between OMSClickAsync and StopClick
        /// afterwards.
        /// </summary>
        private bool mIsOMSPressed;
        public WorkAssignmentHistoryViewModel(IMvxNavigationService navigationService, IMessageboxService messageboxService, IPlatformService platformService, IProgressService progressService, IApiService apiService, ICacheService cacheService)
            : base(navigationService, messageboxService, platformService, progressService, apiService, cacheService)
        {

        }

        /// <summary>
        /// Opens and closes the breakdown popup; ChangedStopClick and ChangedOMSClick call it
        /// directly, so it has to be assigned before those commands run.
        /// </summary>
        public IWorkAssignmentHistoryView View { get; set; }

        private CreateJobViewModel mParentVm;
        /// <summary>
        /// Supplies the Job, the AttachmentVm image checks, the checklist tab commands and
        /// RefreshJob; almost every method here reads ParentVm.Job first.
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

        private string mWorkNumber;
        public string WorkNumber
        {
            get { return mWorkNumber; }
            set
            {
                mWorkNumber = value;
                RaisePropertyChanged(() => WorkNumber);
            }
        }

        private MvxObservableCollection<TechnicianMovementHistoryItemViewModel> mHistories = new MvxObservableCollection<TechnicianMovementHistoryItemViewModel>();
        public MvxObservableCollection<TechnicianMovementHistoryItemViewModel> Histories
        {
            get { return mHistories; }
            set
            {
                mHistories = value;
                RaisePropertyChanged(() => Histories);
            }
        }

        private bool mHasButtons;
        /// <summary>
        /// Master visibility for the whole action bar; GetDataAsync computes it from the job's
        /// current activity, then the technician status, then the job's IsFinalEnd flag, in that
        /// order.
        /// </summary>
        public bool HasButtons
        {
            get { return mHasButtons; }
            set
            {
                mHasButtons = value;
                RaisePropertyChanged(() => HasButtons);
            }
        }

        private bool mHasStartBtn;
        public bool HasStartBtn
        {
            get { return mHasStartBtn; }
            set
            {
                mHasStartBtn = value;
                RaisePropertyChanged(() => HasStartBtn);
            }
        }

        private bool mHasStopBtn;
        /// <summary>
        /// Backed by mHasStopBtn, matching StopClickCommand, which is the Final End action.
        /// </summary>
        public bool HasFinalEndBtn
        {
            get { return mHasStopBtn; }
            set
            {
                mHasStopBtn = value;
                RaisePropertyChanged(() => HasFinalEndBtn);
            }
        }

        private bool mHasPauseBtn;
        /// <summary>
        /// Backed by mHasPauseBtn, matching PauseClickCommand, which is the Break action.
        /// </summary>
        public bool HasBreakBtn
        {
            get { return mHasPauseBtn; }
            set
            {
                mHasPauseBtn = value;
                RaisePropertyChanged(() => HasBreakBtn);
            }
        }

        private bool mHasOMSBtn;
        /// <summary>
        /// True only when the technician status is "start" and the service code is "CB"; while it
        /// is true, Final End goes through the breakdown popup.
        /// </summary>
        public bool HasOMSBtn
        {
            get { return mHasOMSBtn; }
            set
            {
                mHasOMSBtn = value;
                RaisePropertyChanged(() => HasOMSBtn);
            }
        }

        private bool mHasERPRemarks;
        /// <summary>
        /// Kept in step with ERPRemarks by GetDataAsync: it is false for null or empty remarks and
        /// true otherwise.
        /// </summary>
        public bool HasERPRemarks
        {
            get { return mHasERPRemarks; }
            set
            {
                mHasERPRemarks = value;
                RaisePropertyChanged(() => HasERPRemarks);
            }
        }

        private string mERPRemarks;
        public string ERPRemarks
        {
            get { return mERPRemarks; }
            set
            {
                mERPRemarks = value;
                RaisePropertyChanged(() => ERPRemarks);
            }
        }

        protected List<Code> mBreakdownCodes = new List<Code>();
        /// <summary>
        /// Setting this list also rebuilds BreakdownCodeTexts, the strings shown in the picker.
        /// BreakdownItemClick maps a picked text back to a code by its ObjectName, so codes left
        /// out for an empty ObjectName do not shift the lookup.
        /// </summary>
        public List<Code> BreakdownCodes
        {
            get { return mBreakdownCodes; }
            set
            {
                mBreakdownCodes = value;
                RaisePropertyChanged(() => BreakdownCodes);
                BreakdownCodeTexts.Clear();
                BreakdownCodeTexts.AddRange(value.Where(item => !string.IsNullOrEmpty(item.ObjectName)).Select(item => item.ObjectName));
                RaisePropertyChanged(() => BreakdownCodeTexts);
            }
        }

        private MvxObservableCollection<string> mBreakdownCodeTexts = new MvxObservableCollection<string>();
        public MvxObservableCollection<string> BreakdownCodeTexts
        {
            get { return mBreakdownCodeTexts; }
            set
            {
                mBreakdownCodeTexts = value;
                RaisePropertyChanged(() => BreakdownCodeTexts);
            }
        }

        private Code mSelectedBreakdownCode;
        /// <summary>
        /// Null whenever "--" is picked, after InitData and after a successful end or OMS;
        /// SubmitClickAsync treats null as not chosen.
        /// </summary>
        public Code SelectedBreakdownCode
        {
            get { return mSelectedBreakdownCode; }
            set
            {
                mSelectedBreakdownCode = value;
                RaisePropertyChanged(() => SelectedBreakdownCode);
            }
        }

        private List<Code> mBreakdownSubCodes = new List<Code>();
        /// <summary>
        /// Rebuilds BreakdownSubCodeTexts the same way, and BreakdownSubCodeItemClick looks a
        /// picked text up the same way.
        /// </summary>
        public List<Code> BreakdownSubCodes
        {
            get { return mBreakdownSubCodes; }
            set
            {
                mBreakdownSubCodes = value;
                RaisePropertyChanged(() => BreakdownSubCodes);
                BreakdownSubCodeTexts.Clear();
                BreakdownSubCodeTexts.AddRange(value.Where(item => !string.IsNullOrEmpty(item.ObjectName)).Select(item => item.ObjectName));
                RaisePropertyChanged(() => BreakdownSubCodeTexts);
            }
        }

        private MvxObservableCollection<string> mBreakdownSubCodeTexts = new MvxObservableCollection<string>();
        public MvxObservableCollection<string> BreakdownSubCodeTexts
        {
            get { return mBreakdownSubCodeTexts; }
            set
            {
                mBreakdownSubCodeTexts = value;
                RaisePropertyChanged(() => BreakdownSubCodeTexts);
            }
        }

        private Code mSelectedBreakdownSubCode;
        public Code SelectedBreakdownSubCode
        {
            get { return mSelectedBreakdownSubCode; }
            set
            {
                mSelectedBreakdownSubCode = value;
                RaisePropertyChanged(() => SelectedBreakdownSubCode);
            }
        }

        private string mDefectCause;
        public string DefectCause
        {
            get { return mDefectCause; }
            set
            {
                mDefectCause = value;
                RaisePropertyChanged(() => DefectCause);
            }
        }

        /// <summary>
        /// Only BreakdownItemClick reads or clears it; nothing here sets it back to true, so at
        /// most one Android click in this view model's lifetime is skipped.
        /// </summary>
        private bool isFirstBreakdownCodeLoading = true;

        /// <summary>
        /// Plays the same one-time skip role for BreakdownSubCodeItemClick on Android.
        /// </summary>
        private bool isFirstBreakdownSubCodeLoading = true;

        private string mFeedback;
        public string Feedback
        {
            get { return mFeedback; }
            set
            {
                mFeedback = value;
                RaisePropertyChanged(() => Feedback);
            }
        }

        public override async Task Initialize()
        {
            await base.Initialize();
        }

        private MvxCommand mStartClickCommand;
        public MvxCommand StartClickCommand
        {
            get
            {
                return mStartClickCommand ?? (mStartClickCommand = new MvxCommand(StartClickAsync));
            }
        }

        /// <summary>
        /// The order matters. The GPS and internet checks run before progress shows, so their early
        /// returns need no cleanup. The before-image check runs after progress shows, so it hides
        /// progress itself. Only SessionExpiredException is caught around the API call.
        /// </summary>
        private async void StartClickAsync()
        {
            if (ParentVm.Job == null)
            {
                return;
            }

            // Check and force turn on GPS if needed
            if (CheckGPSAndForceTurnOnIfNeeds())
            {
                return;
            }

            if (!NetworkConnectivity.HasInternetAccess)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }

            mPlatformService.ShowNetworkIndicator();
            mProgressService.ShowProgress();

            // Check required image before job start.
            if (await ParentVm.AttachmentVm.RequireBeforeImage())
            {
                mPlatformService.HideNetworkIndicator();
                mProgressService.HideProgress();
                return;
            }

            try
            {
                // Longitude is passed before latitude; GetValueOrDefault sends 0 for either
                // coordinate the cache does not hold.
                var result = await mApiService.StartJob(ParentVm.Job.ObjectID, Mvx.IoCProvider.Resolve<ICacheService>().LocationLng.GetValueOrDefault(), Mvx.IoCProvider.Resolve<ICacheService>().LocationLat.GetValueOrDefault());
                if (result != null)
                {
                    await ParentVm.RefreshJob();
                    // Passes false because this method already shows progress and hides it at the
                    // end.
                    await GetDataAsync(false);
                    mMessageboxService.ShowToast("Submitted!", 1500);

                    // Check show checklist screen or not.
                    if (Histories.All(item => !(item.Status ?? "").ToLower().Equals("active")) && ParentVm.Job.TypeOfService != null)
                    {
                        string[] arrChecklist = new string[] { "BCA", "AT", "FLT", "NLT" };

                        string[] arrOtherTicketType = new string[] { "DC", "RS" }; // DC = Defect, RS = Re-service

                        // Case of Private Job (based on ERPOrganization) AND CB Ticket -  Show check list screen
                        if (ParentVm.Job.TypeOfService.CodeName.Equals("CB") && ParentVm.Job.Equipment != null && ParentVm.Job.Equipment.ERPOrganization != null && ParentVm.Job.Equipment.ERPOrganization.Equals("Private")
                            || arrChecklist.Contains(ParentVm.Job.TypeOfService.CodeName) || arrOtherTicketType.Contains(ParentVm.Job.TypeOfService.CodeName))
                        {
                            ParentVm.TabChecklistClickCommand.Execute();
                        }

                        // Case of Safety - SQA
                        if (ParentVm.Job.TypeOfService.CodeName.Equals("SQA"))
                        {
                            ParentVm.TabChecklistForSafetyClickCommand.Execute();
                        }
                    }
                }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }

            mPlatformService.HideNetworkIndicator();
            mProgressService.HideProgress();
        }

        private MvxCommand mPauseClickCommand;
        public MvxCommand PauseClickCommand
        {
            get
            {
                return mPauseClickCommand ?? (mPauseClickCommand = new MvxCommand(PauseClickAsync));
            }
        }

        /// <summary>
        /// Same sequence as StartClickAsync, but with no image requirement and no checklist
        /// navigation after success.
        /// </summary>
        private async void PauseClickAsync()
        {
            if (ParentVm.Job == null)
            {
                return;
            }

            // Check and force turn on GPS if needed
            if (CheckGPSAndForceTurnOnIfNeeds())
            {
                return;
            }

            if (!NetworkConnectivity.HasInternetAccess)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }

            mPlatformService.ShowNetworkIndicator();
            mProgressService.ShowProgress();

            try
            {
                var result = await mApiService.PauseJob(ParentVm.Job.ObjectID, Mvx.IoCProvider.Resolve<ICacheService>().LocationLng.GetValueOrDefault(), Mvx.IoCProvider.Resolve<ICacheService>().LocationLat.GetValueOrDefault());
                if (result != null)
                {
                    await ParentVm.RefreshJob();
                    await GetDataAsync(false);
                    mMessageboxService.ShowToast("Submitted!", 1500);
                }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }

            mPlatformService.HideNetworkIndicator();
            mProgressService.HideProgress();
        }

        private MvxCommand mStopClickCommand;
        public MvxCommand StopClickCommand
        {
            get
            {
                return mStopClickCommand ?? (mStopClickCommand = new MvxCommand(ChangedStopClick));
            }
        }

        /// <summary>
        /// Fixes the popup mode to Final End before anything else. When the OMS button is visible,
        /// the breakdown details are collected first and SubmitClickAsync calls StopClick after
        /// saving them; otherwise the confirmation is shown at once.
        /// </summary>
        private void ChangedStopClick()
        {
            mIsOMSPressed = false;

            // Check HasOMSBtn button display or not
            if (HasOMSBtn)
            {
                View.ShowBreakdownPopup();
            }
            else
            {
                StopClick();
            }
        }

        /// <summary>
        /// Returns as soon as the dialog is shown; StopJob runs only from the Confirm callback, and
        /// Cancel does nothing.
        /// </summary>
        private void StopClick()
        {
            if (ParentVm.Job == null)
            {
                return;
            }

            // Check and force turn on GPS if needed
            if (CheckGPSAndForceTurnOnIfNeeds())
            {
                return;
            }

            if (!NetworkConnectivity.HasInternetAccess)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }

            mMessageboxService.ShowOptions("Final End", "Confirm Final End? Please note that you will not be able to start job again.", "Cancel", () =>
            {
                //Cancel
            }, "Confirm", () =>
            {
                StopJob();
            });
        }

        /// <summary>
        /// Has no GPS check of its own: StopClick does it before the dialog, and BackFromAttachment
        /// calls this method directly. The ObjectID must parse as a Guid, or the Guid constructor
        /// throws before any request is sent.
        /// </summary>
        private async void StopJob()
        {
            if (ParentVm.Job == null)
            {
                return;
            }

            if (!NetworkConnectivity.HasInternetAccess)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }

            var checkImage = await mApiService.IsAllowTakePhoto(new Guid(ParentVm.Job.ObjectID));
            // A null answer ends here, before progress is shown, so there is nothing to hide.
            if (checkImage == null)
            {
                return;
            }

            mPlatformService.ShowNetworkIndicator();
            mProgressService.ShowProgress();

            // Check required image before job end.
            if (await ParentVm.AttachmentVm.RequireAfterImage())
            {
                mPlatformService.HideNetworkIndicator();
                mProgressService.HideProgress();
                return;
            }

            try
            {
                var result = await mApiService.EndJob(ParentVm.Job.ObjectID, Mvx.IoCProvider.Resolve<ICacheService>().LocationLng.GetValueOrDefault(), Mvx.IoCProvider.Resolve<ICacheService>().LocationLat.GetValueOrDefault());
                if (result != null)
                {
                    await ParentVm.RefreshJob();
                    await GetDataAsync(false);
                    // Clears the popup inputs so a later popup starts empty; this runs only when
                    // EndJob returned a result.
                    RefreshBreakdownData();
                }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }

            mPlatformService.HideNetworkIndicator();
            mProgressService.HideProgress();
        }

        private MvxCommand mOMSClickCommand;
        public MvxCommand OMSClickCommand
        {
            get
            {
                return mOMSClickCommand ?? (mOMSClickCommand = new MvxCommand(ChangedOMSClick));
            }
        }

        /// <summary>
        /// Only opens the popup; the OMS request itself is sent by OMSClickAsync, which
        /// SubmitClickAsync calls after the job update succeeds.
        /// </summary>
        private void ChangedOMSClick()
        {
            mIsOMSPressed = true;
            View.ShowBreakdownPopup();
        }

        /// <summary>
        /// Reached only from SubmitClickAsync while mIsOMSPressed is true. It repeats the Pause
        /// flow with OMSJob and then clears the popup inputs.
        /// </summary>
        private async void OMSClickAsync()
        {
            if (ParentVm.Job == null)
            {
                return;
            }

            // Check and force turn on GPS if needed
            if (CheckGPSAndForceTurnOnIfNeeds())
            {
                return;
            }

            if (!NetworkConnectivity.HasInternetAccess)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }

            mPlatformService.ShowNetworkIndicator();
            mProgressService.ShowProgress();

            try
            {
                var result = await mApiService.OMSJob(ParentVm.Job.ObjectID, Mvx.IoCProvider.Resolve<ICacheService>().LocationLng.GetValueOrDefault(), Mvx.IoCProvider.Resolve<ICacheService>().LocationLat.GetValueOrDefault());
                if (result != null)
                {
                    await ParentVm.RefreshJob();
                    await GetDataAsync(false);
                    RefreshBreakdownData();
                }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }

            mPlatformService.HideNetworkIndicator();
            mProgressService.HideProgress();
        }

        private MvxCommand<string> mBreakdownItemClickCommand;
        public MvxCommand<string> BreakdownItemClickCommand
        {
            get
            {
                return mBreakdownItemClickCommand ?? (mBreakdownItemClickCommand = new MvxCommand<string>(BreakdownItemClick));
            }
        }

        /// <summary>
        /// Turns a picked text back into a Code. "--" clears the selection so Submit validation
        /// rejects it. Otherwise FindIndex returns the first code whose ObjectName matches, so with
        /// duplicate names the earlier code wins.
        /// </summary>
        private void BreakdownItemClick(string item)
        {
            if (isFirstBreakdownCodeLoading && mPlatformService.OS == OS.Droid)
            {
                isFirstBreakdownCodeLoading = false;
                return;
            }
            if (item.Equals("--"))
            {
                SelectedBreakdownCode = null;
                return;
            }
            var index = BreakdownCodes.FindIndex(code => code.ObjectName == item);
            // An item not found in BreakdownCodes gives an index of -1, and the list indexer
            // then throws.
            SelectedBreakdownCode = BreakdownCodes[index];
        }

        private MvxCommand<string> mBreakdownSubCodeItemClickCommand;
        public MvxCommand<string> BreakdownSubCodeItemClickCommand
        {
            get
            {
                return mBreakdownSubCodeItemClickCommand ?? (mBreakdownSubCodeItemClickCommand = new MvxCommand<string>(BreakdownSubCodeItemClick));
            }
        }

        /// <summary>
        /// Mirrors BreakdownItemClick for the sub-code picker, with its own first-load flag.
        /// </summary>
        private void BreakdownSubCodeItemClick(string item)
        {
            if (isFirstBreakdownSubCodeLoading && mPlatformService.OS == OS.Droid)
            {
                isFirstBreakdownSubCodeLoading = false;
                return;
            }
            if (item.Equals("--"))
            {
                SelectedBreakdownSubCode = null;
                return;
            }
            var index = BreakdownSubCodes.FindIndex(code => code.ObjectName == item);
            SelectedBreakdownSubCode = BreakdownSubCodes[index];
        }

        private MvxCommand mSubmitClickCommand;
        public MvxCommand SubmitClickCommand
        {
            get
            {
                return mSubmitClickCommand ?? (mSubmitClickCommand = new MvxCommand(SubmitClickAsync));
            }
        }

        /// <summary>
        /// Validation depends on the popup mode. OMS needs only DefectCause. Final End needs a
        /// breakdown code, a sub code and DefectCause, and they are checked in that order, so only
        /// the first missing field is reported.
        /// </summary>
        private async void SubmitClickAsync()
        {
            if (ParentVm.Job == null)
            {
                return;
            }

            var job = ParentVm.Job;
            if (mIsOMSPressed && string.IsNullOrEmpty(DefectCause))
            {
                mMessageboxService.ShowToast("Defect Cause is required", 1500);
                return;
            }

            if (!mIsOMSPressed)
            {
                if (SelectedBreakdownCode == null)
                {
                    mMessageboxService.ShowToast("Breakdown Code is required", 1500);
                    return;
                }
                if (SelectedBreakdownSubCode == null)
                {
                    mMessageboxService.ShowToast("Breakdown Sub Code is required", 1500);
                    return;
                }
                if (string.IsNullOrEmpty(DefectCause))
                {
                    mMessageboxService.ShowToast("Defect Cause is required", 1500);
                    return;
                }
            }

            if (!NetworkConnectivity.HasInternetAccess)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }

            mPlatformService.ShowNetworkIndicator();
            mProgressService.ShowProgress();

            try
            {
                var ackDate = job.AcknowledgementDateTime;
                // An acknowledgement equal to DateTime.MinValue formats as "0001-01-01T00:00:00"
                // and is sent as null rather than as that date; any other value is sent unchanged.
                if (ackDate != null && ackDate.Value.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss") == "0001-01-01T00:00:00")
                {
                    ackDate = null;
                }

                // Sends the whole current job back, with the popup's Feedback, DefectCause and the
                // ObjectIDs of the selected codes. A null related object or null selection is sent
                // as a null ID, and nullable numbers and flags are sent as their defaults.
                var result = await mApiService.UpdateJob(job.ObjectID, job.ScheduledStartDateTime, job.ScheduledEndDateTime, job.RequestorName, job.RequestorEmail, job.RequestorPhone, job.RequestorCellPhone, job.Location == null ? null : job.Location.ObjectID, job.LocationDescription, job.Equipment == null ? null : job.Equipment.ObjectID, job.Route == null ? null : job.Route.ObjectID, job.TypeOfWork == null ? null : job.TypeOfWork.ObjectID,
                        job.TypeOfService == null ? null : job.TypeOfService.ObjectID, job.TypeOfProblem == null ? null : job.TypeOfProblem.ObjectID, job.Priority.GetValueOrDefault(), job.WorkDescription, job.Remarks, job.JobUrgency == null ? null : job.JobUrgency.ObjectID, job.IsStateADhocUrgent.GetValueOrDefault(), job.IsEquipmentDown.GetValueOrDefault(), job.PercentageComplete.GetValueOrDefault(), job.CauseOfProblem == null ? null : job.CauseOfProblem.ObjectID,
                        job.Resolution == null ? null : job.Resolution.ObjectID, job.ResolutionDescription, job.ActualTypeOfWork == null ? null : job.ActualTypeOfWork.ObjectID, job.ActualTypeOfService == null ? null : job.ActualTypeOfService.ObjectID, job.ActualTypeOfProblem == null ? null : job.ActualTypeOfProblem.ObjectID, job.ActualStartDateTime, job.ActualEndDateTime, job.IsVerifiedCompletion.GetValueOrDefault(), ackDate, job.CheckList == null ? null : job.CheckList.ObjectID,
                        job.CheckListForSafety == null ? null : job.CheckListForSafety.ObjectID, job.SignatureURL, job.SalesOrderNo, job.TaskComponent, job.ERPTicketID, job.ERPPRNumber, job.ReportedDateTime, job.RequestorDepartment, job.RequestorSignatureID, job.Latitude.GetValueOrDefault(), job.Longitude.GetValueOrDefault(), job.StreetNameByLongLat, job.JobCardSubmissionDateTime, job.ArrivalDateTime, job.BeforePictureID, job.AfterpictureID, job.InventoryItemDescription, job.EquipmentDownStartDateTime, job.EquipmentDownEndDateTime,
                        Feedback, DefectCause, SelectedBreakdownCode != null ? SelectedBreakdownCode.ObjectID : null, SelectedBreakdownSubCode != null ? SelectedBreakdownSubCode.ObjectID : null, job.ERPPriority == null ? null : job.ERPPriority.ObjectID, job.ClientsFeedback, job.SiteObservationArrival, job.JobDone, job.PartReplacedQuantity, job.TMSCode);

                if (result != null)
                {
                    // Tells other subscribers the job changed, with HasProgress false because this
                    // method manages its own progress.
                    Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(
                        new UpdateDataMessage<Job>(this, UpdateType.Refresh, result)
                        {
                            HasProgress = false,
                        }, false);
                    // Replaces the parent's job with the server copy before the follow-up action
                    // reads ParentVm.Job.
                    ParentVm.Job = result;
                    ParentVm.RefreshUisByJob();
                    Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Submitted!", 1500);
                    if(View != null)
                    {
                        View.HideBreakdownPopup();
                    }
                    // Progress is hidden before the follow-up action because OMSClickAsync shows
                    // its own progress, and StopClick opens a dialog. The return then skips the
                    // trailing hide.
                    mPlatformService.HideNetworkIndicator();
                    mProgressService.HideProgress();
                    if (mIsOMSPressed)
                    {
                        // Its GPS and internet checks run again here, and a failure there leaves
                        // the job saved but the OMS request not sent.
                        OMSClickAsync();
                    }
                    else
                    {
                        StopClick();
                    }
                    return;
                }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }

            // Reached on a null result or after a session expiry; the popup stays open with its
            // inputs kept.
            mPlatformService.HideNetworkIndicator();
            mProgressService.HideProgress();
        }

        /// <summary>
        /// Rebuilds both pickers from the cache, each with a "--" entry first. For example, three
        /// cached codes give a four-item list whose texts are "--" plus each non-empty name. When a
        /// cache list is null or empty, codes and sub codes both receive the same one-entry list
        /// instance.
        /// </summary>
        public void InitData()
        {
            if (ParentVm.IsNew)
            {
                WorkNumber = "--"; // Set default value instead of empty string.
            }
            // Clears the selections too, because the rebuilt lists no longer contain the
            // previously selected objects.
            SelectedBreakdownCode = null;
            SelectedBreakdownSubCode = null;
            var arrBreakdownCodes = new List<Code>
            {
                new Code()
                {
                    ObjectName = "--"
                }
            };
            if (mCacheService.BreakdownCodes != null && mCacheService.BreakdownCodes.Count > 0)
            {
                var arrTmp = new List<Code>();
                arrTmp.Add(new Code()
                {
                    ObjectName = "--"
                });
                arrTmp.AddRange(mCacheService.BreakdownCodes);
                BreakdownCodes = arrTmp;
            }
            else
            {
                BreakdownCodes = arrBreakdownCodes;
            }

            if (mCacheService.BreakdownSubCodes != null && mCacheService.BreakdownSubCodes.Count > 0)
            {
                var arrTmp = new List<Code>();
                arrTmp.Add(new Code()
                {
                    ObjectName = "--"
                });
                arrTmp.AddRange(mCacheService.BreakdownSubCodes);
                BreakdownSubCodes = arrTmp;
            }
            else
            {
                BreakdownSubCodes = arrBreakdownCodes;
            }
        }

        /// <summary>
        /// Always clears ParentVm.HasSave, even when there is no job. Without internet it returns
        /// before changing remarks, buttons or history, so the previous state stays on screen.
        /// </summary>
        public async Task GetDataAsync(bool hasProgress = true)
        {
            ParentVm.HasSave = false;
            if (ParentVm.Job == null)
            {
                return;
            }

            // Check internet accesstion and show error message if no connection.
            if (!NetworkConnectivity.HasInternetAccess)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }

            var job = ParentVm.Job;
            ERPRemarks = job.ERPRemarks;
            if (string.IsNullOrEmpty(ERPRemarks))
            {
                HasERPRemarks = false;
            }
            else
            {
                HasERPRemarks = true;
            }
            WorkNumber = job.ObjectNumber;

            // The buttons start visible only for the activity codes PendingExecution and
            // PendingAssignment; the technician status and IsFinalEnd can then only hide them.
            if (job.CurrentActivity != null
                && (job.CurrentActivity.CurrentActivityCode.Equals("PendingExecution") || job.CurrentActivity.CurrentActivityCode.Equals("PendingAssignment")))
            {
                HasButtons = true;
            }
            else
            {
                HasButtons = false;
            }

            // "CB" is the only service code for which the OMS button can appear.
            bool isFire = job.TypeOfService != null && job.TypeOfService.CodeName.Equals("CB");

            var technicianStatus = "";
            // The stored user JSON defaults to "", which Json.NET deserializes to null. In that
            // case, or when no technician on the job has this user's ObjectID, the status stays ""
            // and falls to the default case.
            var userInfo = JsonConvert.DeserializeObject<UserInfo>(Settings.Get<string>("KUserData", ""));
            if (job.Technicians != null && userInfo != null && job.Technicians.Any(item => item.TechnicianID.Equals(userInfo.UserData.ObjectID)))
            {
                technicianStatus = job.Technicians.First(item => item.TechnicianID.Equals(userInfo.UserData.ObjectID)).CurrentStatus;
            }

            if (technicianStatus == null)
            {
                technicianStatus = "";
            }
            // The match ignores case. "start" shows Final End and Break, plus OMS for "CB".
            // "break" shows only Start. "oms" shows Start and Final End. "final end" hides the bar
            // and leaves the individual flags as they were. Any other status, including "", shows
            // only Start.
            switch (technicianStatus.ToLower())
            {
                case "start":
                    HasStartBtn = false;
                    HasFinalEndBtn = true;
                    HasBreakBtn = true;
                    HasOMSBtn = isFire;
                    break;
                case "break":
                    HasStartBtn = true;
                    HasFinalEndBtn = false;
                    HasBreakBtn = false;
                    HasOMSBtn = false;
                    break;
                case "oms":
                    HasStartBtn = true;
                    HasFinalEndBtn = true;
                    HasBreakBtn = false;
                    HasOMSBtn = false;
                    break;
                case "final end":
                    HasButtons = false; // Hide buttons after job closed
                    break;
                default:
                    HasStartBtn = true;
                    HasFinalEndBtn = false;
                    HasBreakBtn = false;
                    HasOMSBtn = false;
                    break;
            }

            // A job flagged IsFinalEnd hides the bar whatever its status; a null flag counts as
            // false.
            HasButtons = mParentVm.Job.IsFinalEnd.GetValueOrDefault() ? false : HasButtons;

            if (hasProgress)
            {
                mPlatformService.ShowNetworkIndicator();
                mProgressService.ShowProgress();
            }

            try
            {
                // Cleared before the request, so a failed or empty fetch leaves an empty list
                // rather than stale rows.
                Histories.Clear();
                var items = await mApiService.GetTechnicianMovementHistories(job.ObjectID);
                if (items != null && items.Count > 0)
                {
                    Histories.AddRange(items.Select(item => new TechnicianMovementHistoryItemViewModel(this, item)));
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
        /// Switches the parent back to this tab and waits half a second before acting. A start goes
        /// through the full StartClickCommand checks again, while an end calls StopJob directly,
        /// skipping the GPS check and the confirmation dialog.
        /// </summary>
        public async void BackFromAttachment(bool isStart)
        {
            await ParentVm.TabWorkAssignmentHistoryClickAsync();
            await Task.Delay(500);
            if (isStart)
            {
                StartClickCommand.Execute();
            }
            else
            {
                StopJob();
            }
        }

        /// <summary>
        /// Resets every popup input, so that the next Final End or OMS must be filled in again.
        /// </summary>
        private void RefreshBreakdownData()
        {
            SelectedBreakdownCode = null;
            SelectedBreakdownSubCode = null;
            DefectCause = "";
            Feedback = "";
        }
    }
}

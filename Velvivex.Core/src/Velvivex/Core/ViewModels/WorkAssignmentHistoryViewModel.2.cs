/*
 * Drives a job's work-assignment history tab. It reads the parent job and the signed-in
 * technician's status to decide which Start, Break, OMS and Final End buttons to show, and loads
 * the technician movement histories from the API. Each action checks ParentVm.Job, GPS,
 * connectivity and the progress display, and sends the cached location with the API call. After
 * that it refreshes the parent job and reloads this tab through GetDataAsync(false). OMS, and
 * Final End while the OMS button is visible, first open a breakdown popup; its Submit saves
 * breakdown codes, defect cause and feedback through UpdateJob and then continues to the OMS call
 * or the Final End confirmation, with mIsOMSPressed recording which one. InitData fills the code
 * lists that the picker click handlers index into, so it has to run before those pickers are used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Newtonsoft.Json;

using Plugin.Settings;
using Plugin.Connectivity;

using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;

using velvivex.core.Models;
using velvivex.core.Helpers;
using velvivex.core.Services;
using velvivex.core.Messengers;
using velvivex.core.Exceptions;
using velvivex.core.ViewModels.Items;

namespace velvivex.core.ViewModels
{
    /// <summary>
    /// ParentVm is the shared source of the job: almost every command and GetDataAsync dereference
    /// ParentVm and ParentVm.Job, so ParentVm must be assigned before any command runs.
    /// </summary>
    public class WorkAssignmentHistoryViewModel : BaseSubViewModel
    {
        #region Fields
        /// <summary>
        /// True when the breakdown popup was opened by OMS and false when it was opened by Final
        /// End; SubmitClickAsync reads it to pick its validation rules and the call that follows a
        /// successful save.
        /// </summary>
        private bool mIsOMSPressed;

        private CreateJobViewModel mParentVm;
        private string mWorkNumber;

        private bool mHasButtons;
        private bool mHasStartBtn;
        /// <summary>
        /// Backs the public HasFinalEndBtn property rather than a property with a matching name.
        /// </summary>
        private bool mHasStopBtn;
        /// <summary>
        /// Backs the public HasBreakBtn property.
        /// </summary>
        private bool mHasPauseBtn;
        private bool mHasOMSBtn;
        private bool mHasERPRemarks;
        private string mERPRemarks;

        private MvxObservableCollection<TechnicianMovementHistoryItemViewModel> mHistories;

        private Code mSelectedBreakdownCode;
        /// <summary>
        /// Matches mBreakdownCodeTexts by position; BreakdownItemClick turns a picked text back
        /// into a Code through that shared index.
        /// </summary>
        protected List<Code> mBreakdownCodes;
        private MvxObservableCollection<string> mBreakdownCodeTexts;

        private Code mSelectedBreakdownSubCode;
        private List<Code> mBreakdownSubCodes;
        private MvxObservableCollection<string> mBreakdownSubCodeTexts;

        private string mDefectCause;
        private string mFeedback;

        private MvxCommand mStartClickCommand;
        private MvxCommand mPauseClickCommand;
        private MvxCommand mStopClickCommand;
        private MvxCommand mOMSClickCommand;

        private MvxCommand<string> mBreakdownItemClickCommand;
        private MvxCommand<string> mBreakdownSubCodeItemClickCommand;

        private MvxCommand mSubmitClickCommand;

        /// <summary>
        /// One flag per picker, read only on Windows Phone, where the first item click of each
        /// picker is swallowed and the flag cleared; on other platforms the OS check fails and the
        /// flags have no effect.
        /// </summary>
        private bool isFirstBreakdownCodeLoading = true, isFirstBreakdownSubCodeLoading = true;
        #endregion

        #region Constructors
        public WorkAssignmentHistoryViewModel(IMvxNavigationService navigationService, 
            IMessageboxService messageboxService,
            IPlatformService platformService,
            IProgressService progressService,
            IApiService apiService,
            ICacheService cacheService)
            : base(navigationService, messageboxService, platformService, progressService, apiService, cacheService)
        {
            mParentVm = null;
            mWorkNumber = null;

            mHasButtons = false;
            mHasStartBtn = false;
            mHasStopBtn = false;
            mHasPauseBtn = false;
            mHasOMSBtn = false;
            mHasERPRemarks = false;
            mERPRemarks = null;

            mHistories = new MvxObservableCollection<TechnicianMovementHistoryItemViewModel>();

            mSelectedBreakdownCode = null;
            // The text collections are created here instead of left null because the
            // BreakdownCodes and BreakdownSubCodes setters clear and refill them in place.
            mBreakdownCodes = new List<Code>();
            mBreakdownCodeTexts = new MvxObservableCollection<String>();

            mSelectedBreakdownSubCode = null;
            mBreakdownSubCodes = new List<Code>();
            mBreakdownSubCodeTexts = new MvxObservableCollection<String>();

            mDefectCause = null;
            mFeedback = null;

            // Commands start null and are built lazily by their property getters, so each property
            // returns the same command instance once it has been read.
            mStartClickCommand = null;
            mPauseClickCommand = null;
            mStopClickCommand = null;
            mOMSClickCommand = null;

            mBreakdownItemClickCommand = null;
            mBreakdownSubCodeItemClickCommand = null;

            mSubmitClickCommand = null;
        }
        #endregion

        #region Properties
        /// <summary>
        /// The stop and OMS handlers open the breakdown popup through this view, so it must be
        /// assigned before those commands run; SubmitClickAsync hides the popup through it only
        /// when it is set.
        /// </summary>
        public IWorkAssignmentHistoryView View { get; set; }

        public CreateJobViewModel ParentVm
        {
            get { return mParentVm; }
            set { mParentVm = value; RaisePropertyChanged(() => ParentVm); }
        }

        public string WorkNumber
        {
            get { return mWorkNumber; }
            set { mWorkNumber = value; RaisePropertyChanged(() => WorkNumber); }
        }

        public MvxObservableCollection<TechnicianMovementHistoryItemViewModel> Histories
        {
            get { return mHistories; }
            set { mHistories = value; RaisePropertyChanged(() => Histories); }
        }

        public bool HasButtons
        {
            get { return mHasButtons; }
            set { mHasButtons = value; RaisePropertyChanged(() => HasButtons); }
        }

        public bool HasStartBtn
        {
            get { return mHasStartBtn; }
            set { mHasStartBtn = value; RaisePropertyChanged(() => HasStartBtn); }
        }

        /// <summary>
        /// Raises HasFinalEndBtn, which is the name bindings listen to, even though the backing
        /// field is mHasStopBtn.
        /// </summary>
        public bool HasFinalEndBtn
        {
            get { return mHasStopBtn; }
            set { mHasStopBtn = value; RaisePropertyChanged(() => HasFinalEndBtn); }
        }

        public bool HasBreakBtn
        {
            get { return mHasPauseBtn; }
            set { mHasPauseBtn = value; RaisePropertyChanged(() => HasBreakBtn); }
        }

        public bool HasOMSBtn
        {
            get { return mHasOMSBtn; }
            set { mHasOMSBtn = value; RaisePropertyChanged(() => HasOMSBtn); }
        }

        public bool HasERPRemarks
        {
            get { return mHasERPRemarks; }
            set { mHasERPRemarks = value; RaisePropertyChanged(() => HasERPRemarks); }
        }

        public string ERPRemarks
        {
            get { return mERPRemarks; }
            set { mERPRemarks = value; RaisePropertyChanged(() => ERPRemarks); }
        }

        /// <summary>
        /// The setter rebuilds BreakdownCodeTexts from each code's ObjectName and skips null or
        /// empty names, so texts and codes stay aligned by index only when every code has a name.
        /// Example: codes [--, A, B] give texts [--, A, B], and picking B finds index 2.
        /// </summary>
        public List<Code> BreakdownCodes
        {
            get { return mBreakdownCodes; }
            set {
                mBreakdownCodes = value;
                RaisePropertyChanged(() => BreakdownCodes);

                BreakdownCodeTexts.Clear();
                BreakdownCodeTexts.AddRange(value.Where(item => !String.IsNullOrEmpty(item.ObjectName)).Select(item => item.ObjectName));
                RaisePropertyChanged(() => BreakdownCodeTexts);
            }
        }

        public MvxObservableCollection<string> BreakdownCodeTexts
        {
            get { return mBreakdownCodeTexts; }
            set { mBreakdownCodeTexts = value; RaisePropertyChanged(() => BreakdownCodeTexts); }
        }

        public Code SelectedBreakdownCode
        {
            get { return mSelectedBreakdownCode; }
            set { mSelectedBreakdownCode = value; RaisePropertyChanged(() => SelectedBreakdownCode); }
        }

        /// <summary>
        /// Rebuilds BreakdownSubCodeTexts the same way, so the same rule holds: sub-codes without a
        /// name shift the index alignment.
        /// </summary>
        public List<Code> BreakdownSubCodes
        {
            get { return mBreakdownSubCodes; }
            set {
                mBreakdownSubCodes = value;
                RaisePropertyChanged(() => BreakdownSubCodes);

                BreakdownSubCodeTexts.Clear();
                BreakdownSubCodeTexts.AddRange(value.Where(item => !String.IsNullOrEmpty(item.ObjectName)).Select(item => item.ObjectName));
                RaisePropertyChanged(() => BreakdownSubCodeTexts);
            }
        }

        public MvxObservableCollection<string> BreakdownSubCodeTexts
        {
            get { return mBreakdownSubCodeTexts; }
            set { mBreakdownSubCodeTexts = value; RaisePropertyChanged(() => BreakdownSubCodeTexts); }
        }

        public Code SelectedBreakdownSubCode
        {
            get { return mSelectedBreakdownSubCode; }
            set { mSelectedBreakdownSubCode = value; RaisePropertyChanged(() => SelectedBreakdownSubCode); }
        }

        public string DefectCause
        {
            get { return mDefectCause; }
            set { mDefectCause = value; RaisePropertyChanged(() => DefectCause); }
        }

        public string Feedback
        {
            get { return mFeedback; }
            set { mFeedback = value; RaisePropertyChanged(() => Feedback); }
        }
        #endregion

        #region Override Methods
        /// <summary>
        /// Adds nothing to the base initialization; the tab's data is loaded by InitData and
        /// GetDataAsync instead.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();
        }
        #endregion

        #region MvxCommand
        public MvxCommand StartClickCommand
        {
            get
            {
                return mStartClickCommand ?? (mStartClickCommand = new MvxCommand(StartClickAsync));
            }
        }
        /// <summary>
        /// The guards run in this order: a job exists, the GPS check passes, the device is
        /// connected, progress can be shown, and no before image is required. The start call is
        /// sent only when all of them pass.
        /// </summary>
        private async void StartClickAsync()
        {
            if (ParentVm.Job == null)
            {
                return;
            }

            // A true result from the GPS check cancels the action before anything is shown.
            if (CheckGPSAndForceTurnOnIfNeeds())
            {
                return;
            }

            if (!CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }

            mPlatformService.ShowNetworkIndicator();

            // Set Progress
            if(!mProgressService.ShowProgress())
            {
                return;
            }

            // A true result from RequireBeforeImage cancels the start; the indicator and progress
            // shown above have to be hidden here because the return skips the hide at the end of
            // the method.
            if (await ParentVm.AttachmentVm.RequireBeforeImage())
            {
                mPlatformService.HideNetworkIndicator();
                mProgressService.HideProgress();
                return;
            }

            // Location is sent as longitude then latitude, and each becomes 0 when the cache holds
            // none. A non-null Job counts as success; a null result just falls through to hiding
            // progress with no message.
            try
            {
                // Call Start Job
                // Update Location Lat/Lng
                Job result = await mApiService.StartJob(ParentVm.Job.ObjectID, Mvx.Resolve<ICacheService>().LocationLng ?? 0, Mvx.Resolve<ICacheService>().LocationLat ?? 0);

                // Check Result
                if (result != null)
                {
                    // Refresh Job
                    await ParentVm.RefreshJob();

                    // Refresh UIs
                    await GetDataAsync(false);

                    // Toast Success
                    mMessageboxService.ShowToast("Submitted!", 1500);

                    // First Time Auto Open Checklist
                    if (Histories.All(item => !(item.Status ?? "").ToLower().Equals("active")))
                    {
                        // This block runs only when no refreshed history entry has status active,
                        // compared without case and with a null status treated as empty. Example:
                        // histories [start, break] reach it, but one active entry skips it.
                        if (ParentVm.Job.TypeOfService != null)
                        {
                            // The checklist tab opens for CB service when the equipment's
                            // ERPOrganization is Private, or for any code in these two arrays; SQA
                            // opens the safety checklist instead, and any other code opens
                            // neither.
                            string[] serviceTypes = { "BCA", "AT", "FLT", "NLT" };
                            string[] installServiceTypes = { "DC", "RS" };
                            if ((ParentVm.Job.TypeOfService.CodeName.Equals("CB") && (ParentVm.Job.Equipment != null && ParentVm.Job.Equipment.ERPOrganization != null && ParentVm.Job.Equipment.ERPOrganization.Equals("Private")))
                                || serviceTypes.Contains(ParentVm.Job.TypeOfService.CodeName) || installServiceTypes.Contains(ParentVm.Job.TypeOfService.CodeName))
                            {
                                ParentVm.TabChecklistClickCommand.Execute();
                            }
                            if (ParentVm.Job.TypeOfService.CodeName.Equals("SQA"))
                            {
                                ParentVm.TabChecklistForSafetyClickCommand.Execute();
                            }
                        }
                    }
                }
            }
            catch (SessionExpiredException)
            {
                // HandleSessionExpiredAsync is not awaited here, and the indicator and progress
                // are hidden right after the catch whether or not the call failed.
                HandleSessionExpiredAsync();
            }

            mPlatformService.HideNetworkIndicator();

            // Hide Progress
            mProgressService.HideProgress();
        }

        public MvxCommand PauseClickCommand
        {
            get
            {
                return mPauseClickCommand ?? (mPauseClickCommand = new MvxCommand(PauseClickAsync));
            }
        }
        /// <summary>
        /// Uses the same guard and refresh sequence as StartClickAsync, but with no image
        /// requirement and no checklist step after success.
        /// </summary>
        private async void PauseClickAsync()
        {
            if (ParentVm.Job == null)
            {
                return;
            }

            if (CheckGPSAndForceTurnOnIfNeeds())
            {
                return;
            }

            if (!CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }

            mPlatformService.ShowNetworkIndicator();

            // Set Progress
            if (!mProgressService.ShowProgress())
            {
                return;
            }

            try
            {
                // Call Pause Job
                // Update Location Lat/Lng
                Job result = await mApiService.PauseJob(ParentVm.Job.ObjectID, Mvx.Resolve<ICacheService>().LocationLng ?? 0, Mvx.Resolve<ICacheService>().LocationLat ?? 0);

                // Check Result
                if (result != null)
                {
                    // Refresh Job
                    await ParentVm.RefreshJob();

                    // Refresh UIs
                    await GetDataAsync(false);

                    // Toast Success
                    mMessageboxService.ShowToast("Submitted!", 1500);
                }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }

            mPlatformService.HideNetworkIndicator();

            // Hide Progress
            mProgressService.HideProgress();
        }

        public MvxCommand StopClickCommand
        {
            get
            {
                return mStopClickCommand ?? (mStopClickCommand = new MvxCommand(ChangedStopClick));
            }
        }
        /// <summary>
        /// GetDataAsync turns the OMS button on only for the start status of a CB service. In that
        /// state Final End first goes through the breakdown popup with mIsOMSPressed false, so
        /// Submit requires both codes and a defect cause before it calls StopClick; otherwise
        /// StopClick runs at once.
        /// </summary>
        private void ChangedStopClick()
        {
            mIsOMSPressed = false;
            if (HasOMSBtn)
            {
                View.ShowBreakdownPopup();
                return;
            }

            StopClick();
        }
        /// <summary>
        /// Checks the job, GPS and connectivity, then asks for confirmation; only Confirm reaches
        /// StopJob, and Cancel does nothing.
        /// </summary>
        private void StopClick()
        {
            if (ParentVm.Job == null)
            {
                return;
            }

            if (CheckGPSAndForceTurnOnIfNeeds())
            {
                return;
            }

            if (!CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }

            // Show Dialog Warning Final End
            mMessageboxService.ShowOptions("Final End", "Confirm Final End? Please note that you will not be able to start job again.", "Cancel", () => { return; }, "Confirm", () => { StopJob(); }, true);
        }
        /// <summary>
        /// Sends the end call without the GPS check or confirmation that StopClick performs, which
        /// is why BackFromAttachment can call it directly. The job ObjectID must parse as a Guid
        /// for the IsAllowTakePhoto call.
        /// </summary>
        private async void StopJob()
        {
            if (ParentVm.Job == null)
            {
                return;
            }

            if (!CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }

            // A null answer ends the method silently, before any indicator or progress is shown.
            if (await mApiService.IsAllowTakePhoto(new Guid(ParentVm.Job.ObjectID)) == null)
            {
                return;
            }

            mPlatformService.ShowNetworkIndicator();

            // Set Progress
            if (!mProgressService.ShowProgress())
            {
                return;
            }

            // A true result from RequireAfterImage cancels the end and hides the indicator and
            // progress that the return would otherwise leave shown.
            if (await ParentVm.AttachmentVm.RequireAfterImage())
            {
                mPlatformService.HideNetworkIndicator();
                mProgressService.HideProgress();
                return;
            }

            try
            {
                // Call End Job
                // Update Location Lat/Lng
                Job result = await mApiService.EndJob(ParentVm.Job.ObjectID, Mvx.Resolve<ICacheService>().LocationLng ?? 0, Mvx.Resolve<ICacheService>().LocationLat ?? 0);

                // Check Result
                if (result != null)
                {
                    // Refresh Job
                    await ParentVm.RefreshJob();

                    // Refresh UIs
                    await GetDataAsync(false);
                    // After a successful end, the breakdown selections, defect cause and feedback
                    // are cleared so the popup starts empty the next time; unlike start and pause,
                    // no success toast is shown.
                    RefreshBreakdownData();
                }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }

            mPlatformService.HideNetworkIndicator();

            // Hide Progress
            mProgressService.HideProgress();
        }

        public MvxCommand OMSClickCommand
        {
            get
            {
                return mOMSClickCommand ?? (mOMSClickCommand = new MvxCommand(ChangedOMSClick));
            }
        }
        /// <summary>
        /// OMS always goes through the breakdown popup first; the OMS API call happens in
        /// OMSClickAsync only after Submit has saved the breakdown details.
        /// </summary>
        private void ChangedOMSClick()
        {
            mIsOMSPressed = true;
            View.ShowBreakdownPopup();
        }
        /// <summary>
        /// SubmitClickAsync calls this after it has saved the job and hidden its own progress. It
        /// then repeats the GPS, connectivity and progress guards before sending the OMS call with
        /// the cached location.
        /// </summary>
        private async void OMSClickAsync()
        {
            if (ParentVm.Job == null)
            {
                return;
            }

            if (CheckGPSAndForceTurnOnIfNeeds())
            {
                return;
            }

            if (!CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }

            mPlatformService.ShowNetworkIndicator();

            // Set Progress
            if (!mProgressService.ShowProgress())
            {
                return;
            }

            try
            {
                // Call OMS Job
                // Update Location Lat/Lng
                Job result = await mApiService.OMSJob(ParentVm.Job.ObjectID, Mvx.Resolve<ICacheService>().LocationLng ?? 0, Mvx.Resolve<ICacheService>().LocationLat ?? 0);

                // Check Result
                if (result != null)
                {
                    // Refresh Job
                    await ParentVm.RefreshJob();

                    // Refresh UIs
                    await GetDataAsync(false);
                    // Clears the breakdown form after a successful OMS call, as StopJob does after
                    // ending.
                    RefreshBreakdownData();
                }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }

            mPlatformService.HideNetworkIndicator();

            // Hide Progress
            mProgressService.HideProgress();
        }

        public MvxCommand<string> BreakdownItemClickCommand
        {
            get
            {
                return mBreakdownItemClickCommand ?? (mBreakdownItemClickCommand = new MvxCommand<string>(BreakdownItemClick));
            }
        }
        /// <summary>
        /// Turns a picked text back into a Code through its position in BreakdownCodeTexts, and
        /// "--" clears the selection. If two codes share a name, IndexOf returns the first, so the
        /// first of them is selected.
        /// </summary>
        private void BreakdownItemClick(string item)
        {
            // The Windows Phone skip happens once per picker: after this first click clears the
            // flag, later clicks go through normally.
            if (isFirstBreakdownCodeLoading && mPlatformService.OS == MvxPlatformEnum.WindowsPhone)
            {
                isFirstBreakdownCodeLoading = false;
                return;
            }

            if (item.Equals("--"))
            {
                SelectedBreakdownCode = null;
                return;
            }

            // Example: with codes [--, A, B], picking A finds index 1 in the texts and selects
            // BreakdownCodes[1], which is A; this depends on the two lists being aligned by index.
            var index = BreakdownCodeTexts.IndexOf(item);
            SelectedBreakdownCode = BreakdownCodes[index];
        }

        public MvxCommand<string> BreakdownSubCodeItemClickCommand
        {
            get
            {
                return mBreakdownSubCodeItemClickCommand ?? (mBreakdownSubCodeItemClickCommand = new MvxCommand<string>(BreakdownSubCodeItemClick));
            }
        }
        /// <summary>
        /// Same mapping for sub-codes: "--" clears SelectedBreakdownSubCode, and any other text is
        /// looked up by its index in BreakdownSubCodeTexts.
        /// </summary>
        private void BreakdownSubCodeItemClick(string item)
        {
            if (isFirstBreakdownSubCodeLoading && mPlatformService.OS == MvxPlatformEnum.WindowsPhone)
            {
                isFirstBreakdownSubCodeLoading = false;
                return;
            }

            if (item.Equals("--"))
            {
                SelectedBreakdownSubCode = null;
                return;
            }

            // Example: with sub-codes [--, X], picking X finds index 1 and selects
            // BreakdownSubCodes[1].
            var index = BreakdownSubCodeTexts.IndexOf(item);
            SelectedBreakdownSubCode = BreakdownSubCodes[index];
        }

        public MvxCommand SubmitClickCommand
        {
            get
            {
                return mSubmitClickCommand ?? (mSubmitClickCommand = new MvxCommand(SubmitClickAsync));
            }
        }
        /// <summary>
        /// Validation comes before the connectivity check, so a missing field is reported even when
        /// offline. OMS needs only a defect cause; Final End needs a breakdown code, a sub-code and
        /// a defect cause in that order, and only the first missing one is reported in a toast.
        /// </summary>
        private async void SubmitClickAsync()
        {
            if (ParentVm.Job == null)
            {
                return;
            }

            var job = ParentVm.Job;
            if (mIsOMSPressed)
            {
                if (String.IsNullOrEmpty(DefectCause))
                {
                    mMessageboxService.ShowToast("Defect Cause is required", 1500);
                    return;
                }
            }
            else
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
                if (String.IsNullOrEmpty(DefectCause))
                {
                    mMessageboxService.ShowToast("Defect Cause is required", 1500);
                    return;
                }
            }

            if (!CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }

            mPlatformService.ShowNetworkIndicator();

            // Set Progress
            if (!mProgressService.ShowProgress())
            {
                return;
            }

            try
            {
                // An acknowledgement equal to DateTime.MinValue, which formats as
                // 0001-01-01T00:00:00, is sent as null; any other value, or a null, is sent
                // unchanged.
                DateTime? AcknowledgementDateTime = job.AcknowledgementDateTime;
                if (AcknowledgementDateTime.HasValue && AcknowledgementDateTime.Value.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss").Equals("0001-01-01T00:00:00"))
                {
                    AcknowledgementDateTime = null;
                }
                // Every field is taken again from ParentVm.Job: related objects are sent by
                // ObjectID or as null, and nullable numbers and flags become 0 or false. Only
                // Feedback, DefectCause and the two selected codes come from the popup, and an
                // unselected code goes as null.
                Job updatedJob = await mApiService.UpdateJob(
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
                    job.Priority ?? 0,
                    job.WorkDescription, 
                    job.Remarks, 
                    job.JobUrgency == null ? null : job.JobUrgency.ObjectID,
                    job.IsStateADhocUrgent ?? false, 
                    job.IsEquipmentDown ?? false,
                    job.PercentageComplete ?? 0,
                    job.CauseOfProblem == null ? null : job.CauseOfProblem.ObjectID,
                    job.Resolution == null ? null : job.Resolution.ObjectID,
                    job.ResolutionDescription, 
                    job.ActualTypeOfWork == null ? null : job.ActualTypeOfWork.ObjectID,  
                    job.ActualTypeOfService == null ? null : job.ActualTypeOfService.ObjectID,  
                    job.ActualTypeOfProblem == null ? null : job.ActualTypeOfProblem.ObjectID,  
                    job.ActualStartDateTime, 
                    job.ActualEndDateTime, 
                    job.IsVerifiedCompletion ?? false,
                    AcknowledgementDateTime,
                    job.CheckList == null ? null : job.CheckList.ObjectID,  
                    job.CheckListForSafety == null ? null : job.CheckListForSafety.ObjectID, 
                    job.SignatureURL, 
                    job.SalesOrderNo, 
                    job.TaskComponent,  
                    job.ERPTicketID, 
                    job.ERPPRNumber, 
                    job.ReportedDateTime,
                    job.RequestorDepartment, 
                    job.RequestorSignatureID, 
                    job.Latitude ?? 0, 
                    job.Longitude ?? 0, 
                    job.StreetNameByLongLat, 
                    job.JobCardSubmissionDateTime, 
                    job.ArrivalDateTime, 
                    job.BeforePictureID, 
                    job.AfterpictureID,
                    job.InventoryItemDescription, 
                    job.EquipmentDownStartDateTime,
                    job.EquipmentDownEndDateTime,
                    Feedback,
                    DefectCause,
                    SelectedBreakdownCode != null ? SelectedBreakdownCode.ObjectID : null,
                    SelectedBreakdownSubCode != null ? SelectedBreakdownSubCode.ObjectID : null,
                    job.ERPPriority == null ? null : job.ERPPriority.ObjectID,
                    job.ClientsFeedback,
                    job.SiteObservationArrival,
                    job.JobDone,
                    job.PartReplacedQuantity,
                    job.TMSCode
                );

                // Check Result
                if (updatedJob != null)
                {
                    // Publishes the updated job as a Refresh message with HasProgress false, then
                    // swaps it into the parent and refreshes the parent's UI from it.
                    Mvx.Resolve<IMvxMessenger>().Publish<UpdateDataMessage<Job>>(new UpdateDataMessage<Job>(this, UpdateType.Refresh, updatedJob) { HasProgress = false });

                    // Refresh Current Job
                    ParentVm.Job = updatedJob;
                    ParentVm.RefreshUisByJob();

                    // Toast Success
                    Mvx.Resolve<IMessageboxService>().ShowToast("Submitted!", 1500);

                    if (View != null)
                    {
                        View.HideBreakdownPopup();
                    }
                    
                    // Progress is hidden before the follow-up because OMSClickAsync shows its own
                    // progress and StopClick opens a confirmation dialog. The return stops the
                    // hide at the end from running a second time. A null result leaves the popup
                    // open with its values kept.
                    mPlatformService.HideNetworkIndicator();

                    // Hide Progress
                    mProgressService.HideProgress();

                    // Continue with OMS or Final End
                    if(mIsOMSPressed)
                    {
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

            mPlatformService.HideNetworkIndicator();

            // Hide Progress
            mProgressService.HideProgress();
        }
        #endregion <MvxCommand>

        #region Methods
        /// <summary>
        /// Resets both selections and loads the code lists from UserCacheService, each with a "--"
        /// entry at index 0 meaning no selection. Example: cached codes [A, B] become [--, A, B]. A
        /// null or empty cache gives just [--]. A new job shows "--" as its work number.
        /// </summary>
        public void InitData()
        {
            if (ParentVm.IsNew)
            {
                WorkNumber = "--";
            }

            SelectedBreakdownCode = null;
            SelectedBreakdownSubCode = null;

            var listHasBlankItemOnly = new List<Code>();
            listHasBlankItemOnly.Add(new Code { ObjectName = "--" });

            if (UserCacheService.Instance.BreakdownCodes != null && UserCacheService.Instance.BreakdownCodes.Count > 0)
            {
                var listFirst = new List<Code>();
                listFirst.Add(new Code { ObjectName = "--" });
                listFirst.AddRange(UserCacheService.Instance.BreakdownCodes);
                BreakdownCodes = listFirst;
            }
            else
            {
                BreakdownCodes = listHasBlankItemOnly;
            }

            if (UserCacheService.Instance.BreakdownSubCodes != null && UserCacheService.Instance.BreakdownSubCodes.Count > 0)
            {
                var subListFirst = new List<Code>();
                subListFirst.Add(new Code { ObjectName = "--" });
                subListFirst.AddRange(UserCacheService.Instance.BreakdownSubCodes);
                BreakdownSubCodes = subListFirst;
            }
            else
            {
                // When both caches are empty, BreakdownCodes and BreakdownSubCodes hold the same
                // single-item list instance.
                BreakdownSubCodes = listHasBlankItemOnly;
            }
        }

        /// <summary>
        /// Sets the parent's HasSave to false even when there is no job. Without a connection it
        /// returns before any field is updated. Button visibility is computed before progress is
        /// shown, and the histories request comes last.
        /// </summary>
        public async Task GetDataAsync(bool hasProgress = true)
        {
            ParentVm.HasSave = false;
            if (ParentVm.Job == null)
            {
                return;
            }

            if (!CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }

            var job = ParentVm.Job;
            ERPRemarks = job.ERPRemarks;
            HasERPRemarks = !String.IsNullOrEmpty(ERPRemarks);

            WorkNumber = job.ObjectNumber;

            // HasButtons starts true only for the PendingExecution or PendingAssignment activity
            // codes. The final end status and IsFinalEnd below can turn it off, but nothing after
            // this line turns it back on.
            HasButtons = job.CurrentActivity != null && (job.CurrentActivity.CurrentActivityCode.Equals("PendingExecution") || job.CurrentActivity.CurrentActivityCode.Equals("PendingAssignment"));

            var isCBService = job.TypeOfService != null && job.TypeOfService.CodeName.Equals("CB");

            var status = "";
            // The signed-in user is read as JSON from the KUserData setting. The status is the
            // CurrentStatus of the first technician entry whose TechnicianID equals the user's
            // ObjectID, and it stays empty when no entry matches.
            var userInfo = JsonConvert.DeserializeObject<UserInfo>(CrossSettings.Current.GetValueOrDefault("KUserData", "", null));
            if (job.Technicians != null && userInfo != null && job.Technicians.Any(item => item.TechnicianID.Equals(userInfo.UserData.ObjectID)))
            {
                status = job.Technicians.First(item => item.TechnicianID.Equals(userInfo.UserData.ObjectID)).CurrentStatus;
            }
            if (status == null)
            {
                status = "";
            }
            // Compared without case. start shows Final End and Break, plus OMS for CB service;
            // break shows Start only; oms shows Start and Final End; final end hides the whole
            // button area and leaves the single flags unchanged; any other value, including empty,
            // shows Start only. Example: a CB job with status Start shows Final End, Break and
            // OMS.
            switch (status.ToLower())
            {
                case "start":
                    HasStartBtn = false;
                    HasFinalEndBtn = true;
                    HasBreakBtn = true;
                    HasOMSBtn = isCBService;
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
                    HasButtons = false;
                    break;
                default:
                    HasStartBtn = true;
                    HasFinalEndBtn = false;
                    HasBreakBtn = false;
                    HasOMSBtn = false;
                    break;
            }

            // IsFinalEnd set to true hides the button area whatever the status; a null IsFinalEnd
            // counts as false.
            HasButtons = mParentVm.Job.IsFinalEnd.GetValueOrDefault(false) ? false : HasButtons;

            // Action handlers pass false because they are already showing their own indicator and
            // progress, so the reload doesn't show them a second time.
            if (hasProgress)
            {
                mPlatformService.ShowNetworkIndicator();

                // Set Progress
                if (!mProgressService.ShowProgress())
                {
                    return;
                }
            }

            try
            {
                // Histories is cleared before the request, so an empty result or a session expiry
                // leaves the list empty rather than holding entries from the last load; each
                // result is wrapped with this view model as its parent.
                Histories.Clear();

                var result = await mApiService.GetTechnicianMovementHistories(job.ObjectID);

                // Check Result
                if (result != null && result.Count > 0)
                {
                    Histories.AddRange(result.Select(item => new TechnicianMovementHistoryItemViewModel(this, item)));
                }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }

            if (hasProgress)
            {
                mPlatformService.HideNetworkIndicator();

                // Hide Progress
                mProgressService.HideProgress();
            }
        }

        /// <summary>
        /// Switches the parent back to this tab and waits 500 ms before resuming. Start runs
        /// through its command, so every guard runs again, including the before-image check.
        /// Otherwise StopJob is called directly, skipping the GPS check and the Final End
        /// confirmation. The method is async void, so callers do not wait for it.
        /// </summary>
        public async void BackFromAttachment(bool isStart)
        {
            await ParentVm.TabWorkAssignmentHistoryClickAsync();
            await Task.Delay(500);
            if (isStart)
            {
                StartClickCommand.Execute();
                return;
            }
            StopJob();
        }

        /// <summary>
        /// Clears the fields to empty strings rather than null; SubmitClickAsync's IsNullOrEmpty
        /// check treats both the same.
        /// </summary>
        private void RefreshBreakdownData()
        {
            SelectedBreakdownCode = null;
            SelectedBreakdownSubCode = null;
            DefectCause = "";
            Feedback = "";
        }
        #endregion
    }
}

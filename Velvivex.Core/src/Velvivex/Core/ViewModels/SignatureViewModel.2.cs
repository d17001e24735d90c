/*
 * Backs the signature tab of the job held by a parent CreateJobViewModel. It captures a signature
 * from a drawing pad exposed by View, uploads it, shows the stored signature image and toggles the
 * verified-completion flag. GetDataAsync derives the edit and sign state and the button visibility
 * from the job's activity code and SignatureURL, then downloads the existing signature. SignClick
 * uploads the pad as base64, shows the same bytes, refreshes the parent job and may enable saving.
 * UpdateJobAsync sends the parent's whole job back through the API with the local
 * verified-completion value, then replaces the parent's job with the reply.
 */
using System;
using System.Threading.Tasks;
using Flurl.Http;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using velvivex.core.Extensions;
using velvivex.core.Models;
using velvivex.core.Services;
using velvivex.core.Messengers;
using Plugin.Connectivity;
using velvivex.core.Exceptions;

namespace velvivex.core.ViewModels
{
    /// <summary>
    /// ParentVm must be set before any command or load method runs, since each reads ParentVm.Job
    /// without a null check on ParentVm.
    /// </summary>
    public class SignatureViewModel : BaseSubViewModel
    {
        #region private fields

        private CreateJobViewModel mParentVm;
        private bool mIsEditable;
        private string mWorkNumber;
        private bool mIsVerifiedCompletion;
        private bool mIsSignable;
        private bool mHasClearBtn;
        private bool mHasSignBtn;
        /// <summary>
        /// Holds decoded image bytes, from the pad after signing or from the download in
        /// GetDataAsync; null means no image to show.
        /// </summary>
        private byte[] mSignatureImage;
        private MvxCommand mClearClickCommand;
        private MvxCommand mSignClickCommand;
        private MvxCommand mVerifiedCompletionClickCommand;

        #endregion

        #region constructors

        public SignatureViewModel(
            IMvxNavigationService navigationService,
            IMessageboxService messageboxService,
            IPlatformService platformService,
            IProgressService progressService,
            IApiService apiService,
            ICacheService cacheService
        ) : base(navigationService, messageboxService, platformService, progressService, apiService, cacheService)
        {
        }

        #endregion

        #region subviews

        /// <summary>
        /// Set from the platform side. ClearClick does nothing while it is null, and SignClick does
        /// nothing past its job check while it is null.
        /// </summary>
        public ISignatureView View { get; set; }

        #endregion

        #region public properties

        public CreateJobViewModel ParentVm
        {
            get { return mParentVm; }
            set
            {
                mParentVm = value;
                RaisePropertyChanged(() => ParentVm);
            }
        }

        public bool IsEditable
        {
            get { return mIsEditable; }
            set
            {
                mIsEditable = value;
                RaisePropertyChanged(() => IsEditable);
            }
        }

        public string WorkNumber
        {
            get { return mWorkNumber; }
            set
            {
                mWorkNumber = value;
                RaisePropertyChanged(() => WorkNumber);
            }
        }

        /// <summary>
        /// Loaded as job value == 1 in GetDataAsync and sent back as 1 or 0 by UpdateJobAsync;
        /// toggling it alone changes nothing on the server.
        /// </summary>
        public bool IsVerifiedCompletion
        {
            get { return mIsVerifiedCompletion; }
            set 
            {
                mIsVerifiedCompletion = value;
                RaisePropertyChanged(() => IsVerifiedCompletion);
            }
        }

        public bool IsSignable
        {
            get { return mIsSignable; }
            set 
            {
                mIsSignable = value;
                RaisePropertyChanged(() => IsSignable);
            }
        }

        public bool HasClearBtn
        {
            get { return mHasClearBtn; }
            set 
            {
                mHasClearBtn = value;
                RaisePropertyChanged(() => HasClearBtn);
            }
        }

        public bool HasSignBtn
        {
            get { return mHasSignBtn; }
            set 
            {
                mHasSignBtn = value;
                RaisePropertyChanged(() => HasSignBtn);
            }
        }

        public byte[] SignatureImage
        {
            get { return mSignatureImage; }
            set 
            {
                mSignatureImage = value;
                RaisePropertyChanged(() => SignatureImage);
            }
        }

        #endregion

        #region override functions

        public override async Task Initialize()
        {
            await base.Initialize();
        }

        #endregion

        #region public commands

        public MvxCommand ClearClickCommand
        {
            get
            {
                return mClearClickCommand ?? (mClearClickCommand = new MvxCommand(ClearClick));
            }
        }

        /// <summary>
        /// Works only on the pad and local state, with no API call: it wipes the drawing, drops the
        /// shown image and turns signing and both buttons back on.
        /// </summary>
        void ClearClick()
        {
            if (View != null)
            {
                View.ClearPad();
                HasSignBtn = true;
                HasClearBtn = true;
                IsSignable = true;
                SignatureImage = null;
            }
        }

        public MvxCommand SignClickCommand
        {
            get
            {
                return mSignClickCommand ?? (mSignClickCommand = new MvxCommand(SignClick));
            }
        }

        /// <summary>
        /// Flow: job check, View check, connectivity, show progress, read the pad, upload, then
        /// update local state and refresh the parent.
        /// </summary>
        async void SignClick()
        {
            if (ParentVm.Job == null)
                return;
            
            if (View != null)
            {
                if (!CrossConnectivity.Current.IsConnected)
                {
                    Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                    return;
                }

                mPlatformService.ShowNetworkIndicator();
                // If progress cannot be shown, the method returns before reading the pad.
                if (!mProgressService.ShowProgress())
                    return;
                
                // The pad is read after progress is shown, so the empty case below has to hide the
                // indicators itself before returning.
                var base64 = await View.GetSignature();
                if (String.IsNullOrEmpty(base64))
                {
                    mMessageboxService.ShowToast("Sorry, we couldn't obtain your signature.", 1500);

                    mPlatformService.HideNetworkIndicator();
                    mProgressService.HideProgress();
                    return;
                }

                try
                {
                    // A non-null returned job is taken as acceptance of the signature; on null
                    // nothing below changes and only the indicators are hidden.
                    var job = await mApiService.SendSignature(ParentVm.Job.ObjectID, base64);
                    if (job != null)
                    {
                        // After a successful upload the pad is locked and the Sign button hidden,
                        // but Clear stays visible so the user can start again.
                        IsSignable = false;
                        HasSignBtn = false;
                        HasClearBtn = true;
                        mMessageboxService.ShowToast("Signed!", 1500);
                        // Decodes the same base64 that was uploaded, so the signature shows
                        // without a download.
                        SignatureImage = Convert.FromBase64String(base64);

                        if (View != null)
                            View.ClearPad();

                        // The parent job is reloaded first, so the activity check reads the state
                        // after signing.
                        await ParentVm.RefreshJob();
                        if (ParentVm.Job.CurrentActivity != null)
                        {
                            // A listed code sets HasSave true; any other code leaves HasSave
                            // unchanged.
                            switch (ParentVm.Job.CurrentActivity.CurrentActivityCode)
                            {
                                case "Queried":
                                case "Query":
                                case "Draft":
                                case "PendingAssignment":
                                case "PendingExecution":
                                case "PendingClosure":
                                    ParentVm.HasSave = true;
                                    break;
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
        }

        public MvxCommand VerifiedCompletionClickCommand
        {
            get
            {
                return mVerifiedCompletionClickCommand ?? (mVerifiedCompletionClickCommand = new MvxCommand(VerifiedClick));
            }
        }
        
        /// <summary>
        /// Only flips the local flag; it reaches the server through UpdateJobAsync.
        /// </summary>
        async void VerifiedClick()
        {
            IsVerifiedCompletion = !IsVerifiedCompletion;
        }

        #endregion

        #region public functions

        /// <summary>
        /// For a new job, both buttons are shown beside the "--" placeholder; IsSignable is not
        /// changed here.
        /// </summary>
        public void InitData()
        {
            if (ParentVm.IsNew)
            {
                WorkNumber = "--";
                HasClearBtn = true;
                HasSignBtn = true;
            }
        }

        /// <summary>
        /// Sets the view state from ParentVm.Job first, then downloads the signature only when
        /// SignatureURL is non-empty. hasProgress false leaves the indicators to the caller.
        /// </summary>
        public async Task GetDataAsync(bool hasProgress = true)
        {
            if (ParentVm.Job == null)
                return;
            
            var job = ParentVm.Job;
            WorkNumber = job.ObjectNumber;
            // A null value or any value other than 1 gives false.
            IsVerifiedCompletion = job.IsVerifiedCompletion.GetValueOrDefault() == 1;
            // Both buttons start hidden; only the editable activity codes below turn them back on.
            HasClearBtn = false;
            HasSignBtn = false;
            if (job.CurrentActivity != null)
            {
                switch (job.CurrentActivity.CurrentActivityCode)
                {
                    case "Queried":
                    case "Query":
                    case "Draft":
                    case "PendingAssignment":
                    case "PendingExecution":
                    case "PendingClosure":
                        IsEditable = true;
                        // Example: "Draft" with an empty SignatureURL gives IsSignable, HasSignBtn
                        // and HasClearBtn all true. With a URL set, IsSignable and HasSignBtn are
                        // false and HasClearBtn stays true.
                        IsSignable = String.IsNullOrEmpty(job.SignatureURL);
                        HasClearBtn = true;
                        HasSignBtn = IsSignable;
                        break;
                    // Buttons stay hidden from the reset above. With no current activity,
                    // IsEditable and IsSignable keep their earlier values while the buttons still
                    // stay hidden.
                    default:
                        IsEditable = false;
                        IsSignable = false;
                        break;
                }
            }
            // Saving is offered only for an existing job in an editable state.
            ParentVm.HasSave = !ParentVm.IsNew && IsEditable;
            
            // With no URL there is nothing to fetch, and SignatureImage keeps its current value.
            if (String.IsNullOrEmpty(ParentVm.Job.SignatureURL))
                return;
            
            
            if (!CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }

            if (hasProgress)
            {
                mPlatformService.ShowNetworkIndicator();
                if (!mProgressService.ShowProgress())
                    return;
            }

            try
            {
                // The body is expected to be an img tag wrapping base64 data. Example: "<img
                // src='data:image/jpg;base64,QUJD'/><br/>" becomes "QUJD" after the replacements
                // and Trim.
                var base64 = await ParentVm.Job.SignatureURL.GetStringAsync();
                base64 = base64.Replace("<img src='data:image/jpg;base64,", "");
                base64 = base64.Replace("'/>", "");
                base64 = base64.Replace("<br/>", "");
                base64 = base64.Trim();
                SignatureImage = Convert.FromBase64String(base64);
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }
            catch (Exception)
            {
                mMessageboxService.ShowToast("Sorry, we couln't download the signature image.", 1500);
                SignatureImage = null;
            }

            if (hasProgress)
            {
                mPlatformService.HideNetworkIndicator();
                mProgressService.HideProgress();
            }
        }

        /// <summary>
        /// Declared async void, so callers cannot await it or see its exceptions. It sends the
        /// parent's current job with this tab's IsVerifiedCompletion.
        /// </summary>
        public async void UpdateJobAsync()
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }

            mPlatformService.ShowNetworkIndicator();
            // If progress cannot be shown, nothing is sent.
            if (!mProgressService.ShowProgress())
                return;

            try
            {
                var job = ParentVm.Job;
                // A value equal to DateTime.MinValue formats as "0001-01-01T00:00:00" and is sent
                // as null; any other value is sent unchanged.
                DateTime? AcknowledgementDateTime = job.AcknowledgementDateTime;
                if (AcknowledgementDateTime != null)
                {
                    if (AcknowledgementDateTime.Value.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss") == "0001-01-01T00:00:00")
                    {
                        AcknowledgementDateTime = null;
                    }
                }
                // Referenced objects are sent as their ObjectID, or null when absent, and nullable
                // numbers as their value or 0. Example: a null Priority is sent as 0.
                var newJob = await mApiService.UpdateJob(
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
                    IsVerifiedCompletion ? 1 : 0,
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
                    job.TMSCode
                );
                if (newJob != null)
                {
                    // The message carrying the new job is published before ParentVm.Job is
                    // replaced, with HasProgress set to false on it.
                    Mvx.Resolve<IMvxMessenger>().Publish(new UpdateDataMessage<Job>(this, UpdateType.Refresh, newJob) { HasProgress = false });
                    ParentVm.Job = newJob;
                    ParentVm.RefreshUisByJob();
                    // HasSave is set true after any successful update, whatever the new job's
                    // activity code.
                    ParentVm.HasSave = true;
                    Mvx.Resolve<IMessageboxService>().ShowToast("Update job successfully", 1500);
                }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }
            
            // Reached after success, a null reply or session expiry.
            mPlatformService.HideNetworkIndicator();
            mProgressService.HideProgress();
        }

        #endregion
    }
}

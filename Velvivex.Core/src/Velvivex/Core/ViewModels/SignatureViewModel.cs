/*
 * Backs a job's signature screen: one main signature plus three numbered handover slots.
 * GetDataAsync copies the parent's Job into bindable properties and picks the active pads and
 * buttons from the platform and the activity code. It then downloads saved signatures, strips
 * their HTML img wrapper and base64-decodes them. Sign commands take base64 from the
 * ISignatureView, require a confirmer name, upload it and refresh the parent job. Clear commands
 * ask for confirmation, delete on the server and reset the pad. ParentVm supplies the shared Job,
 * IsNew and HasSave, so it must be set before anything else runs.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Velvivex.Core.Exceptions;
using Velvivex.Core.Helpers;
using Velvivex.Core.Messengers;
using Velvivex.Core.Models;
using Velvivex.Core.Services;
using Velvivex.Core.Validators;
using Flurl.Http;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;

namespace Velvivex.Core.ViewModels
{
    /// <summary>
    /// Every property setter in this class stores the value and raises PropertyChanged without
    /// comparing it to the old one, so assigning an unchanged value still notifies the bindings.
    /// Each command is created on the first read of its property and then reused through the ??
    /// assignment.
    /// </summary>
    public class SignatureViewModel: BaseSubViewModel
    {
        /// <summary>
        /// All six services are handed to BaseSubViewModel. The mApiService, mPlatformService,
        /// mProgressService and mMessageboxService fields used below are not declared in this
        /// class, so they come from that base. Some handlers instead resolve the same interfaces
        /// through Mvx.IoCProvider at call time.
        /// </summary>
        public SignatureViewModel(IMvxNavigationService navigationService, IMessageboxService messageboxService, IPlatformService platformService, IProgressService progressService, IApiService apiService, ICacheService cacheService) : base(navigationService, messageboxService, platformService, progressService, apiService, cacheService)
        {

        }

        /// <summary>
        /// Platform view that owns the drawing pads. When it is null, SignClick and
        /// SignAdditionalSignatureClick do nothing. The clear handlers still call the server and
        /// show their toast, but they skip resetting the pad and the flags.
        /// </summary>
        public ISignatureView View { get; set; }

        private CreateJobViewModel mParentVm;
        /// <summary>
        /// InitData, GetDataAsync, UpdateJobAsync and every sign and clear handler dereference this
        /// without a null check, so it has to be assigned before any of them runs. Its HasSave flag
        /// is written from several paths in this class.
        /// </summary>
        public CreateJobViewModel ParentVm
        {
            get
            {
                return mParentVm;
            }
            set
            {
                mParentVm = value;
                RaisePropertyChanged(() => ParentVm);
            }
        }

        private bool mIsEditable;
        /// <summary>
        /// True only while the job's current activity code is one of the six editable codes listed
        /// in GetDataAsync and false for any other code. It is left as it was when the job has no
        /// current activity, and it feeds ParentVm.HasSave.
        /// </summary>
        public bool IsEditable
        {
            get
            {
                return mIsEditable;
            }
            set
            {
                mIsEditable = value;
                RaisePropertyChanged(() => IsEditable);
            }
        }

        private string mWorkNumber;
        public string WorkNumber
        {
            get
            {
                return mWorkNumber;
            }
            set
            {
                mWorkNumber = value;
                RaisePropertyChanged(() => WorkNumber);
            }
        }

        private bool mIsVerifiedCompletion;
        /// <summary>
        /// Local copy of the job's verified-completion flag. GetDataAsync sets it from the job's
        /// integer field and VerifiedClick flips it. It reaches the server only when UpdateJobAsync
        /// sends it as 1 or 0.
        /// </summary>
        public bool IsVerifiedCompletion
        {
            get
            {
                return mIsVerifiedCompletion;
            }
            set
            {
                mIsVerifiedCompletion = value;
                RaisePropertyChanged(() => IsVerifiedCompletion);
            }
        }

        private bool mIsSignable;
        /// <summary>
        /// Whether the main pad accepts a new signature. In an editable state it is true only when
        /// the job has no SignatureURL. It turns false after a successful sign and true again after
        /// a clear.
        /// </summary>
        public bool IsSignable
        {
            get
            {
                return mIsSignable;
            }
            set
            {
                mIsSignable = value;
                RaisePropertyChanged(() => IsSignable);
            }
        }

        private string mConfirmerName;
        /// <summary>
        /// Name sent with the main signature; SignClick refuses to upload while it is null or
        /// empty. A new job shows "--" from InitData, and a clear resets it to an empty string.
        /// </summary>
        public string ConfirmerName
        {
            get
            {
                return mConfirmerName;
            }
            set
            {
                mConfirmerName = value;
                RaisePropertyChanged(() => ConfirmerName);
            }
        }

        private bool mHasClearBtn;
        /// <summary>
        /// HasClearBtn and HasSignBtn start false in GetDataAsync and are raised only for the
        /// editable activity codes, with HasSignBtn following IsSignable. After a sign only the
        /// clear button stays on; after a clear both are on.
        /// </summary>
        public bool HasClearBtn
        {
            get
            {
                return mHasClearBtn;
            }
            set
            {
                mHasClearBtn = value;
                RaisePropertyChanged(() => HasClearBtn);
            }
        }

        private bool mHasSignBtn;

        public bool HasSignBtn
        {
            get
            {
                return mHasSignBtn;
            }
            set
            {
                mHasSignBtn = value;
                RaisePropertyChanged(() => HasSignBtn);
            }
        }

        private byte[] mSignatureImage;
        /// <summary>
        /// Decoded bytes of the main signature. They come either from the downloaded SignatureURL
        /// content or straight from the base64 just uploaded. They are set to null by a clear, or
        /// when a download in GetDataAsync throws anything other than a session expiry.
        /// </summary>
        public byte[] SignatureImage
        {
            get
            {
                return mSignatureImage;
            }
            set
            {
                mSignatureImage = value;
                RaisePropertyChanged(() => SignatureImage);
            }
        }

        /// <summary>
        /// Only defers to the base. Loading the job's signature data happens in InitData and
        /// GetDataAsync, which this class never calls itself.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();
        }


        private MvxCommand mClearClickCommand;
        public MvxCommand ClearClickCommand
        {
            get
            {
                return mClearClickCommand ?? (mClearClickCommand = new MvxCommand(ClearClick));
            }
        }
        /// <summary>
        /// Asks for confirmation before anything changes. The Cancel action is empty, so declining
        /// leaves both the server and the pad untouched. All the work is in the async Confirm
        /// lambda handed to the message box service.
        /// </summary>
        private void ClearClick()
        {
            Mvx.IoCProvider.Resolve<IMessageboxService>().ShowOptions("Clear Signature", "The current signature will be cleared and cannot redo. Please confirm you want to proceed.", "Cancel", () =>
            {

            }, "Confirm", async () =>
            {
                // Connectivity is checked when the user confirms, not when the command fires.
                // Going offline while the dialog is open therefore still ends in the offline
                // toast.
                if (NetworkConnectivity.HasInternetAccess)
                {
                    Mvx.IoCProvider.Resolve<IPlatformService>().ShowNetworkIndicator();
                    Mvx.IoCProvider.Resolve<IProgressService>().ShowProgress();
                    try
                    {
                        // The server delete is skipped when the job has no SignatureURL. Clearing
                        // a pad that was drawn on but never uploaded only resets local state.
                        if (!string.IsNullOrEmpty(ParentVm.Job.SignatureURL))
                        {
                            await mApiService.DeleteSignature(ParentVm.Job.ObjectID, "", "");
                        }
                        if (View != null)
                        {
                            View.ClearPad();
                            // The parent job is refreshed before the buttons, the image and the
                            // name are reset. HasSave is then forced on whatever the activity
                            // code, unlike after a sign, where it depends on the code.
                            await ParentVm.RefreshJob();
                            HasSignBtn = true;
                            HasClearBtn = true;
                            IsSignable = true;
                            SignatureImage = null;
                            ConfirmerName = "";
                            ParentVm.HasSave = true;
                        }

                        // Reached whenever the delete did not throw, including when View is null
                        // and nothing local was reset.
                        Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cleared!", 1500);
                    }
                    catch (SessionExpiredException)
                    {
                    }
                    finally
                    {
                        // The finally block hides the network indicator and the progress on every
                        // exit from the try, including a swallowed SessionExpiredException.
                        Mvx.IoCProvider.Resolve<IPlatformService>().HideNetworkIndicator();
                        Mvx.IoCProvider.Resolve<IProgressService>().HideProgress();
                    }
                }
                else
                {
                    Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                }

            }, true);
        }
        private MvxCommand mSignClickCommand;
        public MvxCommand SignClickCommand
        {
            get
            {
                return mSignClickCommand ?? (mSignClickCommand = new MvxCommand(SignClick));
            }
        }
        /// <summary>
        /// Uploads the main signature. It returns at once when the job or View is missing, and when
        /// offline it shows a toast without showing progress. Otherwise progress is shown before
        /// the pad is read, and the two early returns below hide it again before leaving.
        /// </summary>
        private async void SignClick()
        {
            if (ParentVm.Job == null)
                return;

            if (View != null)
            {
                if (NetworkConnectivity.HasInternetAccess)
                {
                    mPlatformService.ShowNetworkIndicator();
                    mProgressService.ShowProgress();
                    // Index 0 selects the main pad; the handover slots pass 1 to 3 to the same
                    // call. A null or empty result means nothing could be read, and the command
                    // ends with a toast.
                    var base64 = await View.GetSignature(0);

                    if (string.IsNullOrEmpty(base64))
                    {
                        mMessageboxService.ShowToast("Sorry, we couldn't obtain your signature.", 1500);
                        mPlatformService.HideNetworkIndicator();
                        mProgressService.HideProgress();
                        return;
                    }

                    // At this point base64 is already known to be non-empty, so only the confirmer
                    // name decides. Both checks run before any network call, so a missing name
                    // costs no upload.
                    if (string.IsNullOrEmpty(ConfirmerName) && !string.IsNullOrEmpty(base64))
                    {
                        mMessageboxService.ShowToast("Name is required.", 1500);
                        mPlatformService.HideNetworkIndicator();
                        mProgressService.HideProgress();
                        return;
                    }

                    try
                    {
                        // The returned job is only tested for null, and its fields are not copied
                        // anywhere here. A null result skips all local updates and just hides the
                        // progress.
                        var job = await mApiService.SendSignature(ParentVm.Job.ObjectID, base64, ConfirmerName);

                        if (job != null)
                        {
                            IsSignable = false;
                            HasSignBtn = false;
                            HasClearBtn = true;


                            mMessageboxService.ShowToast("Signed!", 1500);

                            // The image is decoded from the base64 that was just uploaded instead
                            // of being downloaded again from the server. The drawing pad is
                            // cleared afterwards.
                            SignatureImage = Convert.FromBase64String(base64);

                            if (View != null)
                                View.ClearPad();

                            await ParentVm.RefreshJob();

                            // The activity code is read after RefreshJob completes. Only the six
                            // editable codes turn HasSave on; for any other code, or with no
                            // current activity, HasSave keeps its previous value.
                            if (ParentVm.Job.CurrentActivity != null)
                            {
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
                        // A session expiry during the upload is handed to
                        // HandleSessionExpiredAsync, and execution then falls through to hide the
                        // indicators.
                        HandleSessionExpiredAsync();
                    }
                    mPlatformService.HideNetworkIndicator();
                    mProgressService.HideProgress();
                }
                else
                {
                    Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                }


            }
        }


        private MvxCommand mVerifiedCompletionClickCommand;
        public MvxCommand VerifiedCompletionClickCommand
        {
            get
            {
                return mVerifiedCompletionClickCommand ?? (mVerifiedCompletionClickCommand = new MvxCommand(VerifiedClick));
            }
        }
        /// <summary>
        /// Only flips the local flag; nothing is sent to the server until UpdateJobAsync runs.
        /// </summary>
        private async void VerifiedClick()
        {
            IsVerifiedCompletion = !IsVerifiedCompletion;
        }

        /// <summary>
        /// Fills placeholders for a job that is not saved yet: "--" for the number and the
        /// confirmer name, with both main buttons on. For an existing job it does nothing and
        /// leaves GetDataAsync to fill the fields.
        /// </summary>
        public void InitData()
        {
            if (ParentVm.IsNew)
            {
                WorkNumber = "--";
                HasClearBtn = true;
                HasSignBtn = true;
                ConfirmerName = "--";
            }
        }
        /// <summary>
        /// Turns downloaded signature markup into bare base64. It deletes every occurrence of the
        /// img data-URI prefix, of the closing "'/&gt;" and of "&lt;br/&gt;", then trims
        /// whitespace. For example "&lt;img src='data:image/jpg;base64,AAAA'/&gt;&lt;br/&gt;"
        /// becomes "AAAA". Text without these pieces comes back only trimmed, and a null argument
        /// throws.
        /// </summary>
        private string SetAndConvertString(string s)
        {
            s = s.Replace("<img src='data:image/jpg;base64,", "");
            s = s.Replace("'/>", "");
            s = s.Replace("<br/>", "");
            s = s.Trim();
            return s;

        }
        /// <summary>
        /// Puts all three handover slots into their non-LEP state. The Is_fr and IsEdit flags and
        /// the HasSign buttons are set true, while the Is_Enable, Is_Clear, Is_Sign and Is_sp flags
        /// are set false. The Is_civ flags are not touched here.
        /// </summary>
        private void DisableHandoverSignature()
        {
            Is_frAdditionalFirstSignable = IsEditAdditionalFirstSignable = true;
            HasSignFirstBtn = true;
            Is_EnableAdditionalFirst = false;
            Is_ClearFirstBtn = false;
            Is_SignFirstBtn = false;
            Is_spAdditionalFirstSignable = false;


            Is_frAdditionalSecondSignable = IsEditAdditionalSecondSignable = true;
            HasSignSecondBtn = true;
            Is_EnableAdditionalSecond = false;
            Is_ClearSecondBtn = false;
            Is_SignSecondBtn = false;
            Is_spAdditionalSecondSignable = false;

            Is_frAdditionalThirdSignable = IsEditAdditionalThirdSignable = true;
            HasSignThirdBtn = true;
            Is_EnableAdditionalThird = false;
            Is_ClearThirdBtn = false;
            Is_SignThirdBtn = false;
            Is_spAdditionalThirdSignable = false;
        }
        /// <summary>
        /// Loads the signature tab from ParentVm.Job in two phases. The first sets every flag from
        /// local data and runs whenever a job exists. The second needs a connection and downloads
        /// the main and handover images. With hasProgress false the indicators are neither shown
        /// nor hidden.
        /// </summary>
        public async Task GetDataAsync(bool hasProgress = true)
        {
            if (ParentVm.Job == null)
                return;

            Job obj = ParentVm.Job;

            WorkNumber = obj.ObjectNumber;
            ConfirmerName = obj.ConfirmerName;
            // Only the exact value 1 counts as verified; a 0, a 2 or any other value gives false.
            IsVerifiedCompletion = obj.IsVerifiedCompletion == 1;

            // Both main buttons start off, and only the editable branch of the activity switch
            // below turns them back on, so a job with no current activity shows neither.
            HasClearBtn = false;
            HasSignBtn = false;


            // A job with no type of service is treated like any other service type. The
            // comparison is ordinal and case-sensitive, and only this code enables the three
            // handover slots.
            if (obj.TypeOfService != null && obj.TypeOfService.CodeName.Equals("LEP"))
            {
                Is_ClearThirdBtn = Is_SignThirdBtn = Is_SignSecondBtn = Is_ClearSecondBtn = Is_SignFirstBtn = Is_ClearFirstBtn = true;
                // Only OS.Touch and OS.Droid get per-slot setup. On any other value, the six clear
                // and sign flags set just above are the only handover changes.
                if (mPlatformService.OS == OS.Touch)
                {

                    // A slot with no saved URL gets its sign button, and one that already has a
                    // URL starts without it. The "? true : false" yields the same boolean as the
                    // test.
                    HasSignFirstBtn = String.IsNullOrEmpty(obj.AdditionalSignatureURL1) ? true : false;
                    HasSignSecondBtn = String.IsNullOrEmpty(obj.AdditionalSignatureURL2) ? true : false;
                    HasSignThirdBtn = String.IsNullOrEmpty(obj.AdditionalSignatureURL3) ? true : false;
                    Is_civAdditionalFirstSignable = Is_civAdditionalSecondSignable = Is_civAdditionalThirdSignable = true;

                    Is_EnableAdditionalSecond = Is_EnableAdditionalFirst = Is_EnableAdditionalThird = true;
                }
                else if (mPlatformService.OS == OS.Droid)
                {
                    // Droid turns on every flag of all three slots, including the sign buttons.
                    // The download phase below turns a slot off again when it already holds a
                    // signature.
                    Is_spAdditionalFirstSignable = Is_EnableAdditionalFirst = true;
                    Is_civAdditionalFirstSignable = IsEditAdditionalFirstSignable = Is_frAdditionalFirstSignable = HasSignFirstBtn = true;

                    Is_spAdditionalSecondSignable = Is_EnableAdditionalSecond = true;
                    Is_civAdditionalSecondSignable = IsEditAdditionalSecondSignable = Is_frAdditionalSecondSignable = HasSignSecondBtn = true;

                    Is_spAdditionalThirdSignable = Is_EnableAdditionalThird = true;
                    Is_civAdditionalThirdSignable = IsEditAdditionalThirdSignable = Is_frAdditionalThirdSignable = HasSignThirdBtn = true;

                }
            }
            else
            {
                DisableHandoverSignature();
            }


            // Six activity codes count as editable. For them the job can be edited, the clear
            // button is shown, and the main pad can be signed only when no signature is saved. Any
            // other code locks editing and signing but leaves the buttons as set above.
            if (obj.CurrentActivity != null)
            {
                switch (obj.CurrentActivity.CurrentActivityCode)
                {
                    case "Queried":
                    case "Query":
                    case "Draft":
                    case "PendingAssignment":
                    case "PendingExecution":
                    case "PendingClosure":
                        IsEditable = true;
                        IsSignable = string.IsNullOrEmpty(obj.SignatureURL);
                        HasClearBtn = true;
                        HasSignBtn = IsSignable;

                        break;

                    default:
                        IsEditable = false;
                        IsSignable = false;
                        break;
                }
            }

            // A new job never gets HasSave from here, whatever its activity. For example IsNew
            // false with code "Draft" gives true, while IsNew true with "Draft" gives false.
            ParentVm.HasSave = !ParentVm.IsNew && IsEditable;

            // Without a connection the method stops once the local flags are set. No image is
            // downloaded, and the progress indicators were never shown.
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
                // Each download goes through Flurl's GetStringAsync on the saved URL, and the text
                // is unwrapped by SetAndConvertString before decoding. The downloads run one after
                // another, so a failure on the main image skips all three handover images.
                if (!String.IsNullOrEmpty(ParentVm.Job.SignatureURL))
                {
                    var signature = await ParentVm.Job.SignatureURL
                    .GetStringAsync();

                    SignatureImage = Convert.FromBase64String(SetAndConvertString(signature));
                }

                // A handover image is loaded only when the job has both a signature ID and a URL
                // for that slot. The slot's flags are switched to the signed state before the
                // await, so they stay switched even if the download then fails.
                if (!String.IsNullOrEmpty(obj.AdditionalSignatureURL1ID) && !string.IsNullOrEmpty(ParentVm.Job.AdditionalSignatureURL1))
                {

                    Is_spAdditionalFirstSignable = IsEditAdditionalFirstSignable = Is_frAdditionalFirstSignable = true;
                    Is_EnableAdditionalFirst = HasSignFirstBtn = false;
                    Is_civAdditionalFirstSignable = false;
                    var firstAddSig = await ParentVm.Job.AdditionalSignatureURL1
                   .GetStringAsync();
                    // The ID and the confirmer name are copied into this view model only after the
                    // image decodes. ClearClick(int) later reads the ID from here, not from the
                    // job.
                    FirstSignatureImage = Convert.FromBase64String(SetAndConvertString(firstAddSig));
                    ConfirmerNameFirst = obj.ConfirmerNameFirst;
                    AdditionalSignatureURL1ID = obj.AdditionalSignatureURL1ID;


                }

                // Slot 2 follows the same pattern. Slot 3 below differs only in the order its ID
                // and name are copied, which has no effect.
                if (!String.IsNullOrEmpty(obj.AdditionalSignatureURL2ID) && !string.IsNullOrEmpty(ParentVm.Job.AdditionalSignatureURL2))
                {

                    Is_spAdditionalSecondSignable = IsEditAdditionalSecondSignable = Is_frAdditionalSecondSignable = true;
                    Is_EnableAdditionalSecond = HasSignSecondBtn = false;
                    Is_civAdditionalSecondSignable = false;

                    var SecondAddSig = await ParentVm.Job.AdditionalSignatureURL2
                   .GetStringAsync();
                    SecondSignatureImage = Convert.FromBase64String(SetAndConvertString(SecondAddSig));
                    ConfirmerNameSecond = obj.ConfirmerNameSecond;
                    AdditionalSignatureURL2ID = obj.AdditionalSignatureURL2ID;


                }

                if (!String.IsNullOrEmpty(obj.AdditionalSignatureURL3ID) && !string.IsNullOrEmpty(ParentVm.Job.AdditionalSignatureURL3))
                {

                    Is_spAdditionalThirdSignable = IsEditAdditionalThirdSignable = Is_frAdditionalThirdSignable = true;
                    Is_EnableAdditionalThird = HasSignThirdBtn = false;
                    Is_civAdditionalThirdSignable = false;

                    var ThirdAddSig = await ParentVm.Job.AdditionalSignatureURL3
                   .GetStringAsync();
                    ThirdSignatureImage = Convert.FromBase64String(SetAndConvertString(ThirdAddSig));
                    AdditionalSignatureURL3ID = obj.AdditionalSignatureURL3ID;
                    ConfirmerNameThird = obj.ConfirmerNameThird;


                }



            }
            catch (SessionExpiredException)
            {
                // A session expiry goes to HandleSessionExpiredAsync without the download-failed
                // toast and without resetting SignatureImage.
                HandleSessionExpiredAsync();
            }

            catch (Exception)
            {
                // Any other failure, such as an HTTP error from Flurl or text that is not valid
                // base64, shows a toast and clears only the main image. Handover images and flags
                // that were already set keep their values.
                mMessageboxService.ShowToast("Sorry, we couln't download the signature image.", 1500);
                SignatureImage = null;
            }



            // Reached after either catch as well as after success, so on those paths the
            // indicators shown above are hidden again.
            if (hasProgress)
            {
                mPlatformService.HideNetworkIndicator();
                mProgressService.HideProgress();
            }
        }
        /// <summary>
        /// Callers do not await it, so they do not observe when the save finishes.
        /// </summary>
        public async Task UpdateJobAsync()
        {

            // Connectivity is checked before progress is shown, so the offline path shows only a
            // toast and no indicator.
            if (!NetworkConnectivity.HasInternetAccess)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }


            mPlatformService.ShowNetworkIndicator();
            mProgressService.ShowProgress();
            try
            {
                var j = ParentVm.Job;
                // The nullable DateTime is copied into a local, so nulling it below leaves the
                // job's own value unchanged.
                var acknowledgementDateTime = j.AcknowledgementDateTime;
                if (acknowledgementDateTime != null)
                {
                    // The value is formatted with every separator quoted, so the string does not
                    // depend on the culture's separators, and compared with the minimum DateTime
                    // written the same way. Fractions of a second are not in the format, so they
                    // do not stop the match. An acknowledgement time at that minimum is sent as
                    // null.
                    if (acknowledgementDateTime.Value.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss") == "0001-01-01T00:00:00")
                    {
                        acknowledgementDateTime = null;
                    }
                }

                // Sends the whole job, not just the signature fields. Linked entities go as their
                // ObjectID or null, and nullable numbers become 0 through GetValueOrDefault.
                // Priority and PercentageComplete are cast to int and the coordinates to double.
                // The verified flag comes from this view model as 1 or 0, not from the job.
                var job = await mApiService.UpdateJob(j.ObjectID,
                    j.ScheduledStartDateTime,
                    j.ScheduledEndDateTime,
                    j.RequestorName,
                    j.RequestorEmail,
                    j.RequestorPhone,
                    j.RequestorCellPhone,
                    j.Location == null ? null : j.Location.ObjectID,
                    j.LocationDescription,
                    j.Equipment == null ? null : j.Equipment.ObjectID,
                    j.Route == null ? null : j.Route.ObjectID,
                    j.TypeOfWork == null ? null : j.TypeOfWork.ObjectID,
                    j.TypeOfService == null ? null : j.TypeOfService.ObjectID,
                    j.TypeOfProblem == null ? null : j.TypeOfProblem.ObjectID,
                    (int)j.Priority.GetValueOrDefault(),
                    j.WorkDescription,
                    j.Remarks,
                    j.JobUrgency == null ? null : j.JobUrgency.ObjectID,
                    j.IsStateADhocUrgent.GetValueOrDefault(),
                    j.IsEquipmentDown.GetValueOrDefault(),
                    (int)j.PercentageComplete.GetValueOrDefault(),
                    j.CauseOfProblem == null ? null : j.CauseOfProblem.ObjectID,
                    j.Resolution == null ? null : j.Resolution.ObjectID,
                    j.ResolutionDescription,
                    j.ActualTypeOfWork == null ? null : j.ActualTypeOfWork.ObjectID,
                    j.ActualTypeOfService == null ? null : j.ActualTypeOfService.ObjectID,
                    j.ActualTypeOfProblem == null ? null : j.ActualTypeOfProblem.ObjectID,
                    j.ActualStartDateTime,
                    j.ActualEndDateTime,
                    IsVerifiedCompletion ? 1 : 0,
                    acknowledgementDateTime,
                    j.CheckList == null ? null : j.CheckList.ObjectID,
                    j.CheckListForSafety == null ? null : j.CheckListForSafety.ObjectID,
                    j.SignatureURL,
                    j.SalesOrderNo,
                    j.TaskComponent,
                    j.ERPTicketID,
                    j.ERPPRNumber,
                    j.ReportedDateTime,
                    j.RequestorDepartment,
                    j.RequestorSignatureID,
                    (double)j.Latitude.GetValueOrDefault(),
                    (double)j.Longitude.GetValueOrDefault(),
                    j.StreetNameByLongLat,
                    j.JobCardSubmissionDateTime,
                    j.ArrivalDateTime,
                    j.BeforePictureID,
                    j.AfterpictureID,
                    j.InventoryItemDescription,
                    j.EquipmentDownStartDateTime,
                    j.EquipmentDownEndDateTime,
                    j.Feedback,
                    j.DefectCause,
                    j.BreakdownCode == null ? null : j.BreakdownCode.ObjectID,
                    j.BreakdownSubCode == null ? null : j.BreakdownSubCode.ObjectID,
                    j.ERPPriority == null ? null : j.ERPPriority.ObjectID,
                    j.ClientsFeedback,
                    j.SiteObservationArrival,
                    j.JobDone,
                    j.PartReplacedQuantity,
                    j.TMSCode);



                // A null result leaves the parent job and HasSave as they were and shows no toast.
                if (job != null)
                {
                    // The Refresh message carrying the returned job, with HasProgress off, is
                    // published before ParentVm.Job is replaced and the parent's UI is rebuilt
                    // from it.
                    var msg = new UpdateDataMessage<Job>(this, UpdateType.Refresh, job)
                    {
                        HasProgress = false
                    };
                    Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(msg);

                    ParentVm.Job = job;
                    ParentVm.RefreshUisByJob();
                    // After the swap, HasSave is set true without checking the activity code.
                    ParentVm.HasSave = true;
                    Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Update job successfully", 1500);
                }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }

            mPlatformService.HideNetworkIndicator();
            mProgressService.HideProgress();
        }

        /// <summary>
        /// IsEditAdditionalFirstSignable and its Second and Third counterparts are set true by
        /// every path in this class, including DisableHandoverSignature. No path here sets them
        /// false.
        /// </summary>
        private bool mIsEditAdditionalFirstSignable;
        public bool IsEditAdditionalFirstSignable
        {
            get
            {
                return mIsEditAdditionalFirstSignable;
            }
            set
            {
                mIsEditAdditionalFirstSignable = value;
                RaisePropertyChanged(() => IsEditAdditionalFirstSignable);
            }
        }

        /// <summary>
        /// Is_EnableAdditionalFirst and its Second and Third counterparts are on while a slot waits
        /// for a signature. The LEP setup and a clear set them true; a loaded or uploaded signature
        /// and DisableHandoverSignature set them false.
        /// </summary>
        private bool mIs_EnableAdditionalFirst;

        public bool Is_EnableAdditionalFirst
        {
            get
            {
                return mIs_EnableAdditionalFirst;
            }
            set
            {
                mIs_EnableAdditionalFirst = value;
                RaisePropertyChanged(() => Is_EnableAdditionalFirst);
            }
        }

        /// <summary>
        /// The Is_fr flags are only ever set true in this class: by the non-LEP reset, the Droid
        /// setup, a loaded signature and a successful upload. A clear and the Touch setup leave
        /// them as they were.
        /// </summary>
        private bool mIs_frAdditionalFirstSignable;
        public bool Is_frAdditionalFirstSignable
        {
            get
            {
                return mIs_frAdditionalFirstSignable;
            }
            set
            {
                mIs_frAdditionalFirstSignable = value;
                RaisePropertyChanged(() => Is_frAdditionalFirstSignable);
            }
        }

        /// <summary>
        /// The Is_sp flags are set true by the Droid setup and after a load, an upload or a clear.
        /// They are set false only in DisableHandoverSignature, and the Touch setup does not set
        /// them.
        /// </summary>
        private bool mIs_spAdditionalFirstSignable;
        public bool Is_spAdditionalFirstSignable
        {
            get
            {
                return mIs_spAdditionalFirstSignable;
            }
            set
            {
                mIs_spAdditionalFirstSignable = value;
                RaisePropertyChanged(() => Is_spAdditionalFirstSignable);
            }
        }

        /// <summary>
        /// The Is_Clear and Is_Sign flags of all three slots are switched on together for an LEP
        /// job and off together by DisableHandoverSignature. No sign or clear action changes them.
        /// </summary>
        private bool mIs_ClearFirstBtn;

        public bool Is_ClearFirstBtn
        {
            get
            {
                return mIs_ClearFirstBtn;
            }
            set
            {
                mIs_ClearFirstBtn = value;
                RaisePropertyChanged(() => Is_ClearFirstBtn);
            }
        }

        private bool mIs_SignFirstBtn;

        public bool Is_SignFirstBtn
        {
            get
            {
                return mIs_SignFirstBtn;
            }
            set
            {
                mIs_SignFirstBtn = value;
                RaisePropertyChanged(() => Is_SignFirstBtn);
            }
        }

        private bool mIs_ClearSecondBtn;

        public bool Is_ClearSecondBtn
        {
            get
            {
                return mIs_ClearSecondBtn;
            }
            set
            {
                mIs_ClearSecondBtn = value;
                RaisePropertyChanged(() => Is_ClearSecondBtn);
            }
        }

        private bool mIs_SignSecondBtn;

        public bool Is_SignSecondBtn
        {
            get
            {
                return mIs_SignSecondBtn;
            }
            set
            {
                mIs_SignSecondBtn = value;
                RaisePropertyChanged(() => Is_SignSecondBtn);
            }
        }

        private bool mIs_ClearThirdBtn;
        public bool Is_ClearThirdBtn
        {
            get
            {
                return mIs_ClearThirdBtn;
            }
            set
            {
                mIs_ClearThirdBtn = value;
                RaisePropertyChanged(() => Is_ClearThirdBtn);
            }
        }

        private bool mIs_SignThirdBtn;

        public bool Is_SignThirdBtn
        {
            get
            {
                return mIs_SignThirdBtn;
            }
            set
            {
                mIs_SignThirdBtn = value;
                RaisePropertyChanged(() => Is_SignThirdBtn);
            }
        }

        /// <summary>
        /// The Is_civ flags mark a slot still waiting for a signature. They are set true by the LEP
        /// setup on Touch or Droid and after a clear, and false once a signature is loaded or
        /// uploaded.
        /// </summary>
        private bool mIs_civAdditionalFirstSignable;
        public bool Is_civAdditionalFirstSignable
        {
            get
            {
                return mIs_civAdditionalFirstSignable;
            }
            set
            {
                mIs_civAdditionalFirstSignable = value;
                RaisePropertyChanged(() => Is_civAdditionalFirstSignable);
            }
        }

        private bool mIsEditAdditionalSecondSignable;
        public bool IsEditAdditionalSecondSignable
        {
            get
            {
                return mIsEditAdditionalSecondSignable;
            }
            set
            {
                mIsEditAdditionalSecondSignable = value;
                RaisePropertyChanged(() => IsEditAdditionalSecondSignable);
            }
        }

        private bool mIsEditAdditionalThirdSignable;
        public bool IsEditAdditionalThirdSignable
        {
            get
            {
                return mIsEditAdditionalThirdSignable;
            }
            set
            {
                mIsEditAdditionalThirdSignable = value;
                RaisePropertyChanged(() => IsEditAdditionalThirdSignable);
            }
        }

        private bool mIs_EnableAdditionalSecond;

        public bool Is_EnableAdditionalSecond
        {
            get
            {
                return mIs_EnableAdditionalSecond;
            }
            set
            {
                mIs_EnableAdditionalSecond = value;
                RaisePropertyChanged(() => Is_EnableAdditionalSecond);
            }
        }

        private bool mIs_EnableAdditionalThird;

        public bool Is_EnableAdditionalThird
        {
            get
            {
                return mIs_EnableAdditionalThird;
            }
            set
            {
                mIs_EnableAdditionalThird = value;
                RaisePropertyChanged(() => Is_EnableAdditionalThird);
            }
        }

        private bool mIs_frAdditionalSecondSignable;
        public bool Is_frAdditionalSecondSignable
        {
            get
            {
                return mIs_frAdditionalSecondSignable;
            }
            set
            {
                mIs_frAdditionalSecondSignable = value;
                RaisePropertyChanged(() => Is_frAdditionalSecondSignable);
            }
        }

        private bool mIs_frAdditionalThirdSignable;
        public bool Is_frAdditionalThirdSignable
        {
            get
            {
                return mIs_frAdditionalThirdSignable;
            }
            set
            {
                mIs_frAdditionalThirdSignable = value;
                RaisePropertyChanged(() => Is_frAdditionalThirdSignable);
            }
        }

        private bool mIs_spAdditionalSecondSignable;
        public bool Is_spAdditionalSecondSignable
        {
            get
            {
                return mIs_spAdditionalSecondSignable;
            }
            set
            {
                mIs_spAdditionalSecondSignable = value;
                RaisePropertyChanged(() => Is_spAdditionalSecondSignable);
            }
        }

        private bool mIs_spAdditionalThirdSignable;
        public bool Is_spAdditionalThirdSignable
        {
            get
            {
                return mIs_spAdditionalThirdSignable;
            }
            set
            {
                mIs_spAdditionalThirdSignable = value;
                RaisePropertyChanged(() => Is_spAdditionalThirdSignable);
            }
        }

        private bool mIs_civAdditionalSecondSignable;
        public bool Is_civAdditionalSecondSignable
        {
            get
            {
                return mIs_civAdditionalSecondSignable;
            }
            set
            {
                mIs_civAdditionalSecondSignable = value;
                RaisePropertyChanged(() => Is_civAdditionalSecondSignable);
            }
        }

        private bool mIs_civAdditionalThirdSignable;
        public bool Is_civAdditionalThirdSignable
        {
            get
            {
                return mIs_civAdditionalThirdSignable;
            }
            set
            {
                mIs_civAdditionalThirdSignable = value;
                RaisePropertyChanged(() => Is_civAdditionalThirdSignable);
            }
        }

        /// <summary>
        /// HasSignFirstBtn and its siblings say whether a slot's sign button is shown. On Touch an
        /// existing URL starts it false, a loaded or uploaded signature turns it false, a clear
        /// turns it true, and DisableHandoverSignature sets all three true while switching the
        /// Is_Sign flags off.
        /// </summary>
        private bool mHasSignFirstBtn;

        public bool HasSignFirstBtn
        {
            get
            {
                return mHasSignFirstBtn;
            }
            set
            {
                mHasSignFirstBtn = value;
                RaisePropertyChanged(() => HasSignFirstBtn);
            }
        }

        private bool mHasSignSecondBtn;

        public bool HasSignSecondBtn
        {
            get
            {
                return mHasSignSecondBtn;
            }
            set
            {
                mHasSignSecondBtn = value;
                RaisePropertyChanged(() => HasSignSecondBtn);
            }
        }

        private bool mHasSignThirdBtn;

        public bool HasSignThirdBtn
        {
            get
            {
                return mHasSignThirdBtn;
            }
            set
            {
                mHasSignThirdBtn = value;
                RaisePropertyChanged(() => HasSignThirdBtn);
            }
        }

        /// <summary>
        /// Names sent with handover signatures 1 to 3; SignAdditionalSignatureClick refuses to
        /// upload a slot whose name is null or empty. They are loaded from the job together with a
        /// saved image and reset to an empty string by a clear.
        /// </summary>
        private string mConfirmerNameFirst;

        public string ConfirmerNameFirst
        {
            get
            {
                return mConfirmerNameFirst;
            }
            set
            {
                mConfirmerNameFirst = value;
                RaisePropertyChanged(() => ConfirmerNameFirst);
            }
        }
        private string mConfirmerNameSecond;

        public string ConfirmerNameSecond
        {
            get
            {
                return mConfirmerNameSecond;
            }
            set
            {
                mConfirmerNameSecond = value;
                RaisePropertyChanged(() => ConfirmerNameSecond);
            }
        }
        private string mConfirmerNameThird;

        public string ConfirmerNameThird
        {
            get
            {
                return mConfirmerNameThird;
            }
            set
            {
                mConfirmerNameThird = value;
                RaisePropertyChanged(() => ConfirmerNameThird);
            }
        }

        /// <summary>
        /// Decoded images of handover slots 1 to 3. They come from the downloaded URL content or
        /// from the base64 just uploaded, and become null after that slot is cleared.
        /// </summary>
        private byte[] mFirstSignatureImage;
        public byte[] FirstSignatureImage
        {
            get
            {
                return mFirstSignatureImage;
            }
            set
            {
                mFirstSignatureImage = value;
                RaisePropertyChanged(() => FirstSignatureImage);
            }
        }

        /// <summary>
        /// Server IDs of the handover signatures as held by this view model. Each is copied from
        /// the job when its image loads and replaced by the ID returned after an upload.
        /// ClearClick(int) reads these, and a null or empty ID skips the server call.
        /// </summary>
        private string mAdditionalSignatureURL1ID;
        public string AdditionalSignatureURL1ID
        {
            get
            {
                return mAdditionalSignatureURL1ID;
            }
            set
            {
                mAdditionalSignatureURL1ID = value;
                RaisePropertyChanged(() => AdditionalSignatureURL1ID);
            }
        }
        private string mSignatureURLID;
        public string SignatureURLID
        {
            get
            {
                return mSignatureURLID;
            }
            set
            {
                mSignatureURLID = value;
                RaisePropertyChanged(() => SignatureURLID);
            }
        }
        private string mAdditionalSignatureURL2ID;
        public string AdditionalSignatureURL2ID
        {
            get
            {
                return mAdditionalSignatureURL2ID;
            }
            set
            {
                mAdditionalSignatureURL2ID = value;
                RaisePropertyChanged(() => AdditionalSignatureURL2ID);
            }
        }

        private string mAdditionalSignatureURL3ID;
        public string AdditionalSignatureURL3ID
        {
            get
            {
                return mAdditionalSignatureURL3ID;
            }
            set
            {
                mAdditionalSignatureURL3ID = value;
                RaisePropertyChanged(() => AdditionalSignatureURL3ID);
            }
        }

        private byte[] mSecondSignatureImage;
        public byte[] SecondSignatureImage
        {
            get
            {
                return mSecondSignatureImage;
            }
            set
            {
                mSecondSignatureImage = value;
                RaisePropertyChanged(() => SecondSignatureImage);
            }
        }
        private byte[] mThirdSignatureImage;
        public byte[] ThirdSignatureImage
        {
            get
            {
                return mThirdSignatureImage;
            }
            set
            {
                mThirdSignatureImage = value;
                RaisePropertyChanged(() => ThirdSignatureImage);
            }
        }

        /// <summary>
        /// There are three clear commands and three sign commands, one per handover slot. Each
        /// passes a fixed slot number, 1, 2 or 3, to the shared ClearClick(int) or
        /// SignAdditionalSignatureClick(int).
        /// </summary>
        private MvxCommand mClearAddtionalSignatureFirstClickCommand;
        public MvxCommand ClearAddtionalSignatureFirstClickCommand
        {
            get
            {
                return mClearAddtionalSignatureFirstClickCommand ?? (mClearAddtionalSignatureFirstClickCommand = new MvxCommand(ClearClickFirst));
            }
        }
        private void ClearClickFirst()
        {
            ClearClick(1);
        }

        private MvxCommand mSignAdditionalSignatureFirstCommand;
        public MvxCommand SignAdditionalSignatureFirstCommand
        {
            get
            {
                return mSignAdditionalSignatureFirstCommand ?? (mSignAdditionalSignatureFirstCommand = new MvxCommand(SignAdditionalSignatureFirstClick));
            }
        }
        /// <summary>
        /// SignAdditionalSignatureClick is async void, so this wrapper starts it and returns
        /// without waiting for the upload to finish.
        /// </summary>
        private async void SignAdditionalSignatureFirstClick()
        {
            SignAdditionalSignatureClick(1);
        }

        private MvxCommand mClearAddtionalSignatureSecondClickCommand;
        public MvxCommand ClearAddtionalSignatureSecondClickCommand
        {
            get
            {
                return mClearAddtionalSignatureSecondClickCommand ?? (mClearAddtionalSignatureSecondClickCommand = new MvxCommand(ClearClickSecond));
            }
        }
        private void ClearClickSecond()
        {
            ClearClick(2);
        }


        private MvxCommand mClearAddtionalSignatureThirdClickCommand;
        public MvxCommand ClearAddtionalSignatureThirdClickCommand
        {
            get
            {
                return mClearAddtionalSignatureThirdClickCommand ?? (mClearAddtionalSignatureThirdClickCommand = new MvxCommand(ClearClickThird));
            }
        }
        private void ClearClickThird()
        {
            ClearClick(3);
        }

        /// <summary>
        /// Clears one handover slot, 1 to 3. The slot's ID is read when the command fires, before
        /// the dialog is shown, so a change while the dialog is open is not seen. Any other number
        /// leaves the ID empty. That skips the server call and the slot reset but still clears the
        /// pad, sets HasSave and shows the toast.
        /// </summary>
        private void ClearClick(int additionalSignatureNumber)
        {

            string additionalSignatureURLID = "";
            switch (additionalSignatureNumber)
            {
                case 1:
                    additionalSignatureURLID = AdditionalSignatureURL1ID;
                    break;
                case 2:
                    additionalSignatureURLID = AdditionalSignatureURL2ID;
                    break;
                case 3:
                    additionalSignatureURLID = AdditionalSignatureURL3ID;
                    break;
            }

            // Declining runs the empty No action, so nothing changes. The Yes callback follows the
            // main clear but works on a single slot.
            Mvx.IoCProvider.Resolve<IMessageboxService>().ShowOptions("Clear Handover Signature", "Are you sure you want to clear this handover signature?", "No", () =>
            {

            }, "Yes", async () =>
            {
                if (NetworkConnectivity.HasInternetAccess)
                {
                    Mvx.IoCProvider.Resolve<IPlatformService>().ShowNetworkIndicator();
                    Mvx.IoCProvider.Resolve<IProgressService>().ShowProgress();
                    try
                    {
                        // Only a slot with a known server ID is cleared on the server; a slot that
                        // was drawn but never sent is reset only locally.
                        if (!string.IsNullOrEmpty(additionalSignatureURLID))
                        {
                            await mApiService.ClearAdditionalSignature(ParentVm.Job.ObjectID, "", "",additionalSignatureURLID);
                        }
                        if (View != null)
                        {
                            // As in the main clear, the pad is wiped and the parent job is
                            // refreshed first, then the chosen slot is reset and HasSave is forced
                            // on.
                            View.ClearAdditionalPad(additionalSignatureNumber);
                            await ParentVm.RefreshJob();

                            switch (additionalSignatureNumber)
                            {
                                case 1:
                                    Is_spAdditionalFirstSignable = Is_civAdditionalFirstSignable = true;
                                    IsEditAdditionalFirstSignable = Is_EnableAdditionalFirst = HasSignFirstBtn = true;
                                    ConfirmerNameFirst = "";
                                    FirstSignatureImage = null;
                                    // Blanking the job's URL after the refresh keeps a later
                                    // GetDataAsync from downloading this slot again, because it
                                    // needs a non-empty URL. The view model's own slot ID is not
                                    // reset here.
                                    ParentVm.Job.AdditionalSignatureURL1 = "";
                                    break;
                                case 2:
                                    Is_spAdditionalSecondSignable = Is_civAdditionalSecondSignable = true;
                                    IsEditAdditionalSecondSignable = Is_EnableAdditionalSecond = HasSignSecondBtn = true;
                                    ConfirmerNameSecond = "";
                                    SecondSignatureImage = null;
                                    ParentVm.Job.AdditionalSignatureURL2 = "";
                                    break;
                                case 3:
                                    Is_spAdditionalThirdSignable = Is_civAdditionalThirdSignable = true;
                                    IsEditAdditionalThirdSignable = Is_EnableAdditionalThird = HasSignThirdBtn = true;
                                    ConfirmerNameThird = "";
                                    ThirdSignatureImage = null;
                                    ParentVm.Job.AdditionalSignatureURL3 = "";
                                    break;
                            }

                            ParentVm.HasSave = true;




                        }

                        Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cleared!", 1500);
                    }
                    catch (SessionExpiredException)
                    {
                    }
                    finally
                    {
                        Mvx.IoCProvider.Resolve<IPlatformService>().HideNetworkIndicator();
                        Mvx.IoCProvider.Resolve<IProgressService>().HideProgress();
                    }
                }
                else
                {
                    Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                }

            }, true);
        }



        private MvxCommand mSignAdditionalSignatureThirdCommand;
        public MvxCommand SignAdditionalSignatureThirdCommand
        {
            get
            {
                return mSignAdditionalSignatureThirdCommand ?? (mSignAdditionalSignatureThirdCommand = new MvxCommand(SignAdditionalSignatureThirdClick));
            }
        }
        private async void SignAdditionalSignatureThirdClick()
        {
            SignAdditionalSignatureClick(3);
        }

        private MvxCommand mSignAdditionalSignatureSecondCommand;
        public MvxCommand SignAdditionalSignatureSecondCommand
        {
            get
            {
                return mSignAdditionalSignatureSecondCommand ?? (mSignAdditionalSignatureSecondCommand = new MvxCommand(SignAdditionalSignatureSecondClick));
            }
        }
        private async void SignAdditionalSignatureSecondClick()
        {
            SignAdditionalSignatureClick(2);
        }

        /// <summary>
        /// Uploads one handover signature with the same guards as SignClick. Nothing happens
        /// without a job or a View, and offline shows only a toast. An empty pad or a missing name
        /// returns after hiding the progress.
        /// </summary>
        private async void SignAdditionalSignatureClick(int signatureNumber)
        {
            if (ParentVm.Job == null)
                return;

            if (View != null)
            {
                if (NetworkConnectivity.HasInternetAccess)
                {
                    mPlatformService.ShowNetworkIndicator();
                    mProgressService.ShowProgress();
                    var base64 = await View.GetSignature(signatureNumber);

                    if (string.IsNullOrEmpty(base64))
                    {
                        mMessageboxService.ShowToast("Sorry, we couldn't obtain your signature.", 1500);
                        mPlatformService.HideNetworkIndicator();
                        mProgressService.HideProgress();
                        return;
                    }

                    string name = "";
                    string additionalSignatureURLID = "";
                    // The slot number picks the name from this view model but the signature ID
                    // from ParentVm.Job. ClearClick(int), by contrast, uses this view model's IDs.
                    // A number outside 1 to 3 throws ArgumentException.
                    switch (signatureNumber)
                    {
                        case 1:
                            name = ConfirmerNameFirst;
                            additionalSignatureURLID = ParentVm.Job.AdditionalSignatureURL1ID;
                            break;
                        case 2:
                            name = ConfirmerNameSecond;
                            additionalSignatureURLID = ParentVm.Job.AdditionalSignatureURL2ID;
                            break;
                        case 3:
                            name = ConfirmerNameThird;
                            additionalSignatureURLID = ParentVm.Job.AdditionalSignatureURL3ID;
                            break;
                        default:
                            throw new ArgumentException("Invalid signature number");
                    }

                    if (string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(base64))
                    {
                        mMessageboxService.ShowToast("Name of Handover Signature is required.", 1500);
                        mPlatformService.HideNetworkIndicator();
                        mProgressService.HideProgress();
                        return;
                    }

                    try
                    {

                        // The slot number and the job's current ID for that slot are sent with the
                        // base64 and the name. A null response skips every local change and only
                        // hides the progress. Otherwise the returned AdditionalSignatureID becomes
                        // the slot's ID for a later clear.
                        var additionalSignature = await mApiService.SendAdditionalSignature(ParentVm.Job.ObjectID, base64, name, additionalSignatureURLID, signatureNumber);

                        if (additionalSignature != null)
                        {

                            // The slot switches to its signed state with the same flag values
                            // GetDataAsync uses when it loads a saved handover image. The image is
                            // decoded from the uploaded base64 instead of being downloaded.
                            switch (signatureNumber)
                            {
                                case 1:
                                    IsEditAdditionalFirstSignable = Is_spAdditionalFirstSignable = true;
                                    Is_frAdditionalFirstSignable = true;
                                    HasSignFirstBtn = Is_EnableAdditionalFirst = false;
                                    Is_civAdditionalFirstSignable = false;
                                    FirstSignatureImage = Convert.FromBase64String(base64);
                                    AdditionalSignatureURL1ID = additionalSignature.AdditionalSignatureID;
                                    break;
                                case 2:
                                    IsEditAdditionalSecondSignable = Is_spAdditionalSecondSignable = true;
                                    Is_frAdditionalSecondSignable = true;
                                    HasSignSecondBtn = Is_EnableAdditionalSecond = false;
                                    Is_civAdditionalSecondSignable = false;
                                    SecondSignatureImage = Convert.FromBase64String(base64);
                                    AdditionalSignatureURL2ID = additionalSignature.AdditionalSignatureID;
                                    break;
                                case 3:
                                    IsEditAdditionalThirdSignable = Is_spAdditionalThirdSignable = true;
                                    Is_frAdditionalThirdSignable = true;
                                    HasSignThirdBtn = Is_EnableAdditionalThird = false;
                                    Is_civAdditionalThirdSignable = false;
                                    ThirdSignatureImage = Convert.FromBase64String(base64);
                                    AdditionalSignatureURL3ID = additionalSignature.AdditionalSignatureID;
                                    break;

                            }


                            mMessageboxService.ShowToast("Signed!", 1500);

                            if (View != null)
                                View.ClearAdditionalPad(signatureNumber);

                            // HasSave follows the same six editable codes as after a main
                            // signature, read from the job after the refresh completes.
                            await ParentVm.RefreshJob();

                            if (ParentVm.Job.CurrentActivity != null)
                            {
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
                else
                {
                    Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                }


            }
        }



    }
}

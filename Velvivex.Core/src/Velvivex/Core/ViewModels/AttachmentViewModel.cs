/*
 * Drives the attachment tab of a job. It loads the job's attachment types and existing attachments
 * from the API service, lets the user pick a type, resolution and image, and uploads the picked
 * file as base64 against the job. The parent CreateJobViewModel supplies the job, and the
 * IAttachmentView opens and closes the upload popup. A normal pass is GetDataAsync, then
 * UploadAttachmentClick, UploadFileClick and DoneClick. RequireBeforeImage and RequireAfterImage
 * force an upload of one type and set flags that DoneClick reads to hand control back to the
 * parent's work assignment history view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Velvivex.Core.Exceptions;
using Velvivex.Core.Helpers;
using Velvivex.Core.Models;
using Velvivex.Core.Navigation;
using Velvivex.Core.Services;
using Velvivex.Core.ViewModels.Items;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace Velvivex.Core.ViewModels
{
    /// <summary>
    /// Sub view model of CreateJobViewModel. ParentVm must be set before GetDataAsync, DoneClick,
    /// InitData or the Require methods run, because each of them reads ParentVm.
    /// </summary>
    public class AttachmentViewModel : BaseSubViewModel
    {
        /// <summary>
        /// Set by RequireBeforeImage and RequireAfterImage. After a successful upload, DoneClick
        /// clears it and returns to the history view model.
        /// </summary>
        private bool mNeedBackToHistory = false;
        /// <summary>
        /// True when the forced upload came from RequireBeforeImage and false when it came from
        /// RequireAfterImage. DoneClick sends the remark FinalEnd only in the false case, and
        /// passes this flag to BackFromAttachment.
        /// </summary>
        private bool mIsStart = false;
        private MvxObservableCollection<AttachmentItemViewModel> mAttachments = new MvxObservableCollection<AttachmentItemViewModel>();
        private List<AttachmentType> mAttachmentTypes = new List<AttachmentType>();
        /// <summary>
        /// Holds the ObjectName of each entry of mAttachmentTypes in the same order, so an index in
        /// one list addresses the same type in the other.
        /// </summary>
        private List<string> mAttachmentTypeNames = new List<string>();

        /// <summary>
        /// Resolved from the IoC container in the constructor rather than injected. It supplies
        /// camera and gallery capture at a requested size.
        /// </summary>
        protected IImageService mImageService;
        private CreateJobViewModel mParentVm;
        private bool mIsEditable;
        private string mWorkNumber;
        private string mItemsTotal;
        private AttachmentType mSelectedAttachmentType;
        private string mFileName;
        private string mFileDescription;
        private AttachmentInfo mCurrentAttachment;

        /// <summary>
        /// True means an upload goes straight to the camera, and false offers a choice of gallery
        /// or camera. It starts true because no type is selected yet.
        /// </summary>
        private bool mHasCameraBtn = true;

        private MvxCommand mUploadAttachmentClickCommand;
        private MvxCommand mUploadFileClickCommand;
        private MvxCommand mCloseAttachmentPopupClickCommand;
        private MvxCommand mDoneClickCommand;
        private MvxCommand<string> mAttachmentTypeItemClickCommand;

        /// <summary>
        /// Order matters here. UploadAttachmentClick resets the selection to the first entry, and
        /// UploadFileClick maps each of these exact strings to an image size.
        /// </summary>
        private List<string> mResolutions = new List<string>() { "Low", "Medium", "High" };
        private string mSelectedResolution = "Low";
        private MvxCommand<string> mResolutionItemClickCommand;

        public AttachmentViewModel(IMvxNavigationService navigationService, IMessageboxService messageboxService, IPlatformService platformService, IProgressService progressService, IApiService apiService, ICacheService cacheService)
            : base(navigationService, messageboxService, platformService, progressService, apiService, cacheService)
        {
            mImageService = Mvx.IoCProvider.Resolve<IImageService>();
        }

        /// <summary>
        /// Set by the platform side. Each call through it is guarded by a null check, so the view
        /// model still runs without a view.
        /// </summary>
        public IAttachmentView View { get; set; }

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

        public string ItemsTotal
        {
            // Formats the stored count. For example, a stored value of 3 reads as 3 items total,
            // while the setter stores only the raw count.
            get { return string.Format("{0} items total", mItemsTotal); }
            set
            {
                mItemsTotal = value;
                RaisePropertyChanged(() => ItemsTotal);
            }
        }

        public MvxObservableCollection<AttachmentItemViewModel> Attachments
        {
            get { return mAttachments; }
            set
            {
                mAttachments = value;
                RaisePropertyChanged(() => Attachments);
            }
        }

        public List<AttachmentType> AttachmentTypes
        {
            get { return mAttachmentTypes; }
            set
            {
                mAttachmentTypes = value;
                RaisePropertyChanged(() => AttachmentTypes);
            }
        }

        public AttachmentType SelectedAttachmentType
        {
            get { return mSelectedAttachmentType; }
            set
            {
                mSelectedAttachmentType = value;
                // A null type gives true. Otherwise the value is true only when the type's
                // ObjectNumber contains takephoto, and such a type skips the gallery option in
                // UploadFileClick.
                HasCameraBtn = value != null ? value.ObjectNumber.Contains("takephoto"): true;
                RaisePropertyChanged(() => SelectedAttachmentType);
            }
        }

        public List<string> AttachmentTypeNames
        {
            get { return mAttachmentTypeNames; }
            set
            {
                mAttachmentTypeNames = value;
                RaisePropertyChanged(() => AttachmentTypeNames);
            }
        }

        public string FileName
        {
            get { return mFileName; }
            set
            {
                mFileName = value;
                RaisePropertyChanged(() => FileName);
            }
        }

        public string FileDescription
        {
            get { return mFileDescription; }
            set
            {
                mFileDescription = value;
                RaisePropertyChanged(() => FileDescription);
            }
        }

        public AttachmentInfo CurrentAttachment
        {
            get { return mCurrentAttachment; }
            set
            {
                mCurrentAttachment = value;
                RaisePropertyChanged(() => CurrentAttachment);
            }
        }

        public bool HasCameraBtn
        {
            get { return mHasCameraBtn; }
            set
            {
                mHasCameraBtn = value;
                RaisePropertyChanged(() => HasCameraBtn);
            }
        }

        public List<string> Resolutions
        {
            get { return mResolutions; }
            set
            {
                mResolutions = value;
                RaisePropertyChanged(() => Resolutions);
            }
        }

        public string SelectedResolution
        {
            get { return mSelectedResolution; }
            set
            {
                mSelectedResolution = value;
                RaisePropertyChanged(() => SelectedResolution);
            }
        }

        public async override Task Initialize()
        {
            await base.Initialize();
        }

        public MvxCommand UploadAttachmentClickCommand
        {
            get { return mUploadAttachmentClickCommand ?? (mUploadAttachmentClickCommand = new MvxCommand(UploadAttachmentClick)); }
        }

        /// <summary>
        /// Opens the upload popup with an empty form. The selected attachment type is kept, so a
        /// type preset by RequireBeforeImage or RequireAfterImage survives.
        /// </summary>
        void UploadAttachmentClick()
        {
            // When the GPS check returns true, the popup is not shown and the form is left as it
            // is.
            if (CheckGPSAndForceTurnOnIfNeeds())
            {
                return;
            }

            if (View != null)
            {
                View.ShowUploadPopup();
            }

            CurrentAttachment = null;
            FileName = string.Empty;
            FileDescription = string.Empty;
            // With the default list, Resolutions[0] is Low.
            SelectedResolution = Resolutions[0];
        }

        public MvxCommand UploadFileClickCommand
        {
            get { return mUploadFileClickCommand ?? (mUploadFileClickCommand = new MvxCommand(UploadFileClick)); }
        }

        /// <summary>
        /// Validates the type, turns the selected resolution into an image size, and fills
        /// CurrentAttachment and FileName from the image service. Nothing is uploaded until
        /// DoneClick.
        /// </summary>
        async void UploadFileClick()
        {
            if (SelectedAttachmentType == null)
            {
                mMessageboxService.ShowToast("Attachment type is required");
            }
            else
            {
                int size = 0;
                // Any value other than the three names leaves size at 0.
                switch (SelectedResolution)
                {
                    case "Low":
                        size = AppConstants.LowImageSize;
                        break;
                    case "Medium":
                        size = AppConstants.MediumImageSize;
                        break;
                    case "High":
                        size = AppConstants.HighImageSize;
                        break;
                }

                // A type whose ObjectNumber lacks takephoto lets the user choose between gallery
                // and camera. Otherwise the camera opens directly.
                if (!mHasCameraBtn)
                {
                    mMessageboxService.ShowOptions("Upload File", "Choose an option:", "Gallery", async () =>
                    {
                        AttachmentInfo attachmentInfo = await mImageService.SelectPhotoFromLibrary(size);
                        if (attachmentInfo != null)
                        {
                            mMessageboxService.ShowToast("Selected");
                            // A gallery file keeps its own name when it has one. Otherwise a name
                            // is built from the current local time, day first, with a .jpg
                            // extension.
                            FileName = attachmentInfo.FileName ?? DateTime.Now.ToString("dd-MM-yyyy-HH-mm-ss") + ".jpg";
                            CurrentAttachment = attachmentInfo;
                        }
                    }, "Take Photo", async () =>
                    {
                        // A null result leaves the previous file and name untouched.
                        byte[] myByteArr = await mImageService.TakePicture(size);
                        if (myByteArr != null)
                        {
                            FileName = DateTime.Now.ToString("dd-MM-yyyy-HH-mm-ss") + ".jpg";
                            CurrentAttachment = new AttachmentInfo
                            {
                                File = myByteArr,
                                FileName = FileName,
                                ContentType = "image/jpeg"
                            };
                        }
                    }, cancellable: true);
                }
                else
                {
                    // Camera-only path, handled the same way as the Take Photo option above.
                    byte[] myByteArr = await mImageService.TakePicture(size);
                    if (myByteArr != null)
                    {
                        FileName = DateTime.Now.ToString("dd-MM-yyyy-HH-mm-ss") + ".jpg";
                        CurrentAttachment = new AttachmentInfo
                        {
                            File = myByteArr,
                            FileName = FileName,
                            ContentType = "image/jpeg"
                        };
                    }
                }
            }
        }

        public MvxCommand CloseAttachmentPopupClickCommand
        {
            get { return mCloseAttachmentPopupClickCommand ?? (mCloseAttachmentPopupClickCommand = new MvxCommand(CloseAttachmentPopupClick)); }
        }

        /// <summary>
        /// Hides the popup without clearing the form. UploadAttachmentClick resets the form the
        /// next time it opens.
        /// </summary>
        void CloseAttachmentPopupClick()
        {
            if (View != null)
            {
                View.HideUploadPopup();
            }
        }

        public MvxCommand DoneClickCommand
        {
            get { return mDoneClickCommand ?? (mDoneClickCommand = new MvxCommand(DoneClick)); }
        }

        /// <summary>
        /// Checks run in order: a job must exist, the device must be online, a file must be chosen,
        /// and a type must be chosen. Each failure returns with at most a toast, before any
        /// indicator is shown.
        /// </summary>
        async void DoneClick()
        {
            if (ParentVm.Job == null)
            {
                return;
            }

            if (!NetworkConnectivity.HasInternetAccess)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.");
                return;
            }

            if (CurrentAttachment == null)
            {
                mMessageboxService.ShowToast("Please select attachment file.");
                return;
            }

            if (SelectedAttachmentType == null)
            {
                mMessageboxService.ShowToast("Please select attachment type");
                return;
            }

            mPlatformService.ShowNetworkIndicator();
            mProgressService.ShowProgress();

            try
            {
                // The watermark is appended to the user's description after a hash sign. Trim
                // drops the leading space when the description is empty.
                string waterMark = await WatermarkHelper.GetWaterMark();
                string description = $"{FileDescription} # {waterMark}".Trim();
                // The size is the raw byte count, taken before base64 encoding enlarges the
                // payload.
                int fileSize = CurrentAttachment.File.Length;
                string fileInBase64 = Convert.ToBase64String(CurrentAttachment.File);
                // FinalEnd is sent only for an upload forced by RequireAfterImage. A before-image
                // upload or an ordinary upload sends a null remark.
                string historyData = mNeedBackToHistory && !mIsStart ? "FinalEnd" : null;

                var response = await mApiService.AddAttachment(
                    sourceObjectTypeName: "OWork",
                    sourceObjectID: ParentVm.Job.ObjectID,
                    attachmentTypeID: SelectedAttachmentType.ObjectID,
                    fileName: FileName,
                    fileDescription: description,
                    contentType: CurrentAttachment.ContentType,
                    fileSize: fileSize,
                    file: fileInBase64,
                    remark:historyData
                    );
                // A null response leaves the popup open and the list unchanged.
                if (response != null)
                {
                    if (View != null)
                    {
                        View.HideUploadPopup();
                    }

                    // With refreshList true, only the attachment list is reloaded, so the loaded
                    // types and the current selection stay. hasProgress false avoids a second
                    // progress display inside this one.
                    await GetDataAsync(false, true);
                    mMessageboxService.ShowToast("Added!");

                    // The flag is cleared before handing back, so a later ordinary upload does not
                    // return to the history screen again.
                    if (mNeedBackToHistory)
                    {
                        mNeedBackToHistory = false;
                        mParentVm.WorkAssignmentHistoryVm.BackFromAttachment(mIsStart);
                    }
                }
            }
            catch (SessionExpiredException)
            {
                // HandleSessionExpiredAsync is not awaited, and the indicators below are hidden in
                // this case too.
                HandleSessionExpiredAsync();
            }

            mPlatformService.HideNetworkIndicator();
            mProgressService.HideProgress();
        }

        /// <summary>
        /// Lets the first selection event on the Touch platform be ignored once. Nothing sets it
        /// back to true.
        /// </summary>
        private bool isFirstAttachmentTypeLoading = true;
        public MvxCommand<string> AttachmentTypeItemClickCommand
        {
            get { return mAttachmentTypeItemClickCommand ?? (mAttachmentTypeItemClickCommand = new MvxCommand<string>(AttachmentTypeItemClick)); }
        }

        void AttachmentTypeItemClick(string typeName)
        {
            // On Touch the first call returns without changing anything, leaving the type chosen
            // by GetDataAsync in place.
            if (isFirstAttachmentTypeLoading && mPlatformService.OS == OS.Touch)
            {
                isFirstAttachmentTypeLoading = false;
                return;
            }

            // The -- entry means no type. Through the setter it also sets HasCameraBtn back to
            // true.
            if (typeName.Equals("--"))
            {
                SelectedAttachmentType = null;
                return;
            }
            else
            {
                // Looks the type up by position, which relies on AttachmentTypeNames and
                // AttachmentTypes being built in the same order. The picked file is cleared
                // because a new type can change how the file is captured.
                int index = AttachmentTypeNames.IndexOf(typeName);
                SelectedAttachmentType = AttachmentTypes[index];
                FileName = "";
                CurrentAttachment = null;
            }
        }

        public MvxCommand<string> ResolutionItemClickCommand
        {
            get { return mResolutionItemClickCommand ?? (mResolutionItemClickCommand = new MvxCommand<string>(ResolutionItemClick)); }
        }

        /// <summary>
        /// Discards the picked file because it was sized for the previous resolution.
        /// </summary>
        void ResolutionItemClick(string typeName)
        {
            SelectedResolution = typeName;
            CurrentAttachment = null;
            FileName = string.Empty;
        }

        /// <summary>
        /// Only marks a new job with -- as its work number. GetDataAsync replaces it with the job's
        /// ObjectNumber once a job exists.
        /// </summary>
        public void InitData()
        {
            if (ParentVm.IsNew)
            {
                WorkNumber = "--";
            }
        }

        /// <summary>
        /// hasProgress false suppresses the indicators for callers that show their own, and
        /// refreshList true skips reloading the attachment types. The method returns at once when
        /// the parent has no job.
        /// </summary>
        public async Task GetDataAsync(bool hasProgress = true, bool refreshList = false)
        {
            if (ParentVm.Job == null)
            {
                return;
            }

            var job = ParentVm.Job;
            WorkNumber = job.ObjectNumber;

            // Set IsEditable
            if (job.CurrentActivity != null)
            {
                var currentActivityCode = job.CurrentActivity.CurrentActivityCode;
                // The tab is editable only for these six activity codes. When CurrentActivity is
                // null, the previous IsEditable value is kept.
                if (currentActivityCode == "Queried" ||
                    currentActivityCode == "Query" ||
                    currentActivityCode == "Draft" ||
                    currentActivityCode == "PendingAssignment" ||
                    currentActivityCode == "PendingExecution" ||
                    currentActivityCode == "PendingClosure")
                {
                    IsEditable = true;
                }
                else
                {
                    IsEditable = false;
                }
            }

            // HasSave is reset before the connectivity check, so it is cleared even when the load
            // stops for lack of internet.
            ParentVm.HasSave = false;

            if (!NetworkConnectivity.HasInternetAccess)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.");
                return;
            }

            if (hasProgress)
            {
                mPlatformService.ShowNetworkIndicator();
                mProgressService.ShowProgress();
            }

            try
            {
                if (!refreshList)
                {
                    // The current lists are cleared in place and the selection is dropped before
                    // the request. A failed or empty response therefore leaves no type selected.
                    AttachmentTypes.Clear();
                    AttachmentTypeNames.Clear();
                    SelectedAttachmentType = null;
                    var attachmentTypes = await mApiService.GetAttachmentTypes();
                    if (attachmentTypes != null && attachmentTypes.List != null && attachmentTypes.List.Count > 0)
                    {
                        // Move Others to the top of list
                        List<AttachmentType> types = new List<AttachmentType>();
                        // For example, types A, Others, B come back as Others, A, B, and Others
                        // becomes the default selection. Without an Others entry, the server order
                        // is kept and the first type is selected.
                        AttachmentType specificItem = attachmentTypes.List.Find(item => item.ObjectName == "Others");
                        if (specificItem != null)
                        {
                            types.Add(specificItem);
                        }
                        types.AddRange(attachmentTypes.List.FindAll(item => item != specificItem));

                        AttachmentTypes = types;
                        AttachmentTypeNames = AttachmentTypes.Select(item => item.ObjectName).ToList();
                        SelectedAttachmentType = AttachmentTypes[0];
                    }
                }

                var jobAttachments = await mApiService.GetAttachments("OWork", ParentVm.Job.ObjectID);
                // Cleared once the list is back, so two loads running together (the tab's and
                // RequireBeforeImage's) each replace the list rather than both adding to it.
                Attachments.Clear();
                if (jobAttachments != null && jobAttachments.List != null && jobAttachments.List.Count > 0)
                {
                    Attachments.AddRange(jobAttachments.List.Select(item => new AttachmentItemViewModel(this, item)));
                    // For example, three attachments set ItemsTotal to 3, which reads as 3 items
                    // total.
                    ItemsTotal = Attachments.Count.ToString() ?? "";
                }
                else
                {
                    ItemsTotal = "0";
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
        /// Returns false only when the job already has a Before Image attachment. Otherwise it
        /// switches the parent to the attachment tab, reloads the types, preselects Before Image
        /// (or the first type when no type has that name), opens the popup and returns true. It
        /// also returns true when the response is null or the session has expired.
        /// </summary>
        public async Task<bool> RequireBeforeImage()
        {
            try
            {
                var jobAttachments = await mApiService.GetAttachments("OWork", ParentVm.Job.ObjectID);
                if (jobAttachments != null)
                {
                    // A null list counts as having no Before Image.
                    if (jobAttachments.List == null || jobAttachments.List.All(item => !item.AttachmentType.ObjectName.Equals("Before Image")))
                    {
                        ParentVm.TabAttachmentClickCommand.Execute();
                        // A full reload without progress, so AttachmentTypeNames is filled before
                        // the index lookup below.
                        await GetDataAsync(false, false);
                        int index = AttachmentTypeNames.IndexOf("Before Image");
                        if (index >= 0)
                        {
                            SelectedAttachmentType = AttachmentTypes[index];
                        }
                        else
                        {
                            SelectedAttachmentType = AttachmentTypes[0];
                        }

                        // These flags make DoneClick return to the history view model with true
                        // after the upload.
                        mNeedBackToHistory = true;
                        mIsStart = true;

                        // The wait outlasts the tab switch's own delay (300 ms), so the popup is
                        // shown by the attachment tab.
                        await Task.Delay(500);
                        UploadAttachmentClick();
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }
            return true;
        }

        /// <summary>
        /// Same flow as RequireBeforeImage but for After Image. Here mIsStart false makes DoneClick
        /// send the FinalEnd remark and pass false to BackFromAttachment.
        /// </summary>
        public async Task<bool> RequireAfterImage()
        {
            try
            {
                var jobAttachments = await mApiService.GetAttachments("OWork", ParentVm.Job.ObjectID);
                if (jobAttachments != null)
                {
                    if (jobAttachments.List == null || jobAttachments.List.All(item => !item.AttachmentType.ObjectName.Equals("After Image")))
                    {
                        ParentVm.TabAttachmentClickCommand.Execute();
                        await GetDataAsync(false, false);
                        int index = AttachmentTypeNames.IndexOf("After Image");
                        if (index >= 0)
                        {
                            SelectedAttachmentType = AttachmentTypes[index];
                        }
                        else
                        {
                            SelectedAttachmentType = AttachmentTypes[0];
                        }
                        mNeedBackToHistory = true;
                        mIsStart = false;

                        // Same 500 ms wait as in RequireBeforeImage, to outlast the tab switch's
                        // delay.
                        await Task.Delay(500);
                        UploadAttachmentClick();
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }
            return true;
        }
    }
}

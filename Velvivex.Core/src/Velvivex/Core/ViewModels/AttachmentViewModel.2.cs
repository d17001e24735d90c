/*
 * Manages a job's attachments: it loads the attachment types and the job's existing attachments
 * from the API, lets the user pick a type and a resolution, captures or selects an image, and
 * uploads it as base64. GetDataAsync fills AttachmentTypes, AttachmentTypeNames and Attachments.
 * UploadAttachmentClick resets the popup state, UploadFileClick fills CurrentAttachment and
 * FileName, and DoneClick sends them and reloads the list. RequireBeforeImage and
 * RequireAfterImage check for a "Before Image" or "After Image" attachment; when it is missing
 * they open the upload popup and set mNeedBackToHistory and mIsStart, so the next successful
 * DoneClick returns to the parent's work assignment history. ParentVm must be set before any
 * command or loader that reads ParentVm.Job runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using velvivex.core.Cache;
using velvivex.core.Constants;
using velvivex.core.Exceptions;
using velvivex.core.Extensions;
using velvivex.core.Helpers;
using velvivex.core.Models;
using velvivex.core.Services;
using velvivex.core.ViewModels.Items;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Newtonsoft.Json;
using Plugin.Connectivity;

namespace velvivex.core.ViewModels
{
    /// <summary>
    /// Sub view model whose parent is a CreateJobViewModel, reached through ParentVm; the parent
    /// supplies the job, the save flag and the attachment tab command.
    /// </summary>
    public class AttachmentViewModel : BaseSubViewModel
    {
        /// <summary>
        /// Both flags are set only by RequireBeforeImage (mIsStart true) and RequireAfterImage
        /// (mIsStart false). DoneClick reads them to choose the upload metadata and, after a
        /// successful upload, clears mNeedBackToHistory and reports mIsStart back to the history
        /// view model.
        /// </summary>
        bool mNeedBackToHistory, mIsStart;
        protected IImageService mImageService;

        public AttachmentViewModel(IMvxNavigationService navigationService,
                                    IMessageboxService messageboxService,
                                    IPlatformService platformService,
                                    IProgressService progressService,
                                    IApiService apiService,
                                    ICacheService cacheService)
            : base(navigationService, messageboxService, platformService, progressService, apiService, cacheService)
        {
            // The collections start empty rather than null, so Clear, IndexOf and AddRange in the
            // loaders work before the first load.
            Attachments = new MvxObservableCollection<AttachmentItemViewModel>();
            AttachmentTypes = new List<AttachmentType>();
            AttachmentTypeNames = new List<string>();
            HasCameraBtn = true;
            // These strings must match the cases in UploadFileClick's switch;
            // UploadAttachmentClick resets the choice to the first entry, "Low".
            Resolutions = new List<string> { "Low", "Medium", "High" };
            SelectedResolution = "Low";
            isFirstAttachmentTypeLoading = true;
            mImageService = Mvx.Resolve<IImageService>();
        }

        /// <summary>
        /// Optional view; every call on it is guarded by a null check, so the view model still runs
        /// when no view is attached.
        /// </summary>
        public IAttachmentView View { get; set; }

        #region Properties

        CreateJobViewModel mParentVm;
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

        bool mIsEditable;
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

        string mWorkNumber;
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

        string mItemsTotal;
        public string ItemsTotal
        {
            get
            {
                // The getter adds the suffix to the stored count, so setting "3" reads back as "3
                // items total"; before any set it reads " items total".
                return string.Format("{0} items total", mItemsTotal);
            }
            set
            {
                mItemsTotal = value;
                RaisePropertyChanged(() => ItemsTotal);
            }
        }

        MvxObservableCollection<AttachmentItemViewModel> mAttachments;
        public MvxObservableCollection<AttachmentItemViewModel> Attachments
        {
            get
            {
                return mAttachments;
            }
            set
            {
                mAttachments = value;
                RaisePropertyChanged(() => Attachments);
            }
        }

        List<AttachmentType> mAttachmentTypes;
        public List<AttachmentType> AttachmentTypes
        {
            get
            {
                return mAttachmentTypes;
            }
            set
            {
                mAttachmentTypes = value;
                RaisePropertyChanged(() => AttachmentTypes);
            }
        }

        AttachmentType mSelectedAttachmentType;
        public AttachmentType SelectedAttachmentType
        {
            get
            {
                return mSelectedAttachmentType;
            }
            set
            {
                mSelectedAttachmentType = value;
                RaisePropertyChanged(() => SelectedAttachmentType);
            }
        }

        List<string> mAttachmentTypeNames;
        public List<string> AttachmentTypeNames
        {
            get
            {
                return mAttachmentTypeNames;
            }
            set
            {
                mAttachmentTypeNames = value;
                RaisePropertyChanged(() => AttachmentTypeNames);
            }
        }

        string mFileName;
        public string FileName
        {
            get
            {
                return mFileName;
            }
            set
            {
                mFileName = value;
                RaisePropertyChanged(() => FileName);
            }
        }

        string mFileDescription;
        public string FileDescription
        {
            get
            {
                return mFileDescription;
            }
            set
            {
                mFileDescription = value;
                RaisePropertyChanged(() => FileDescription);
            }
        }

        AttachmentInfo mCurrentAttachment;
        public AttachmentInfo CurrentAttachment
        {
            get
            {
                return mCurrentAttachment;
            }
            set
            {
                mCurrentAttachment = value;
                RaisePropertyChanged(() => CurrentAttachment);
            }
        }

        /// <summary>
        /// True means the upload button goes straight to the camera; false offers a choice between
        /// gallery and camera. It is set from whether the selected type's ObjectNumber contains
        /// "takephoto".
        /// </summary>
        bool mHasCameraBtn;
        public bool HasCameraBtn
        {
            get
            {
                return mHasCameraBtn;
            }
            set
            {
                mHasCameraBtn = value;
                RaisePropertyChanged(() => HasCameraBtn);
            }
        }

        List<string> mResolutions;
        public List<string> Resolutions
        {
            get
            {
                return mResolutions;
            }
            set
            {
                mResolutions = value;
                RaisePropertyChanged(() => Resolutions);
            }
        }

        string mSelectedResolution;
        public string SelectedResolution
        {
            get
            {
                return mSelectedResolution;
            }
            set
            {
                mSelectedResolution = value;
                RaisePropertyChanged(() => SelectedResolution);
            }
        }

        #endregion

        #region Events

        public async override Task Initialize()
        {
            await base.Initialize();
        }

        /// <summary>
        /// Each command is created lazily on first access and then reused, so bindings always get
        /// the same instance.
        /// </summary>
        MvxCommand mUploadAttachmentClickCommand;
        public MvxCommand UploadAttachmentClickCommand
        {
            get
            {
                return mUploadAttachmentClickCommand ?? (mUploadAttachmentClickCommand = new MvxCommand(UploadAttachmentClick));
            }
        }

        /// <summary>
        /// Opens the upload popup with a clean state. When the inherited GPS check returns true,
        /// nothing is opened or reset. The reset ensures that a file, name or resolution from an
        /// earlier upload is not reused; SelectedAttachmentType is left as it is, so a type
        /// preselected by RequireBeforeImage or RequireAfterImage survives.
        /// </summary>
        void UploadAttachmentClick()
        {
            if (CheckGPSAndForceTurnOnIfNeeds())
                return;
            if (View != null)
                View.ShowUploadPopup();
            CurrentAttachment = null;
            FileName = string.Empty;
            FileDescription = string.Empty;
            SelectedResolution = Resolutions[0];
        }

        MvxCommand mUploadFileClickCommand;
        public MvxCommand UploadFileClickCommand
        {
            get
            {
                return mUploadFileClickCommand ?? (mUploadFileClickCommand = new MvxCommand(UploadFileClick));
            }
        }

        async void UploadFileClick()
        {
            // A type is required first, because HasCameraBtn, which decides the path below,
            // depends on it.
            if (SelectedAttachmentType == null)
            {
                mMessageboxService.ShowToast("Attachment type is required");
                return;
            }

            // Maps the resolution label to the size passed to the image service: "Low" gives 480,
            // "Medium" 720 and "High" 1080. Any other value leaves 0.
            int size = 0;
            switch (SelectedResolution)
            {
                case "Low":
                    {
                        size = 480;
                        break;
                    }
                case "Medium":
                    {
                        size = 720;
                        break;
                    }
                case "High":
                    {
                        size = 1080;
                        break;
                    }
            }

            // Without the camera button the user chooses a source. A gallery file keeps its own
            // FileName when it has one, or else gets a timestamp name in the pattern
            // day-month-year-hour-minute-second with ".jpg". A camera picture is wrapped as JPEG
            // with the timestamp name. Only the gallery path shows the "Selected" toast.
            if (!HasCameraBtn)
            {
                mMessageboxService.ShowOptions("Upload File", "Choose an option:", "Gallery", async () =>
                {
                    var file = await mImageService.SelectPhotoFromLibrary(size);
                    if (file != null)
                    {
                        mMessageboxService.ShowToast("Selected");
                        FileName = file.FileName ?? (DateTime.Now.ToString("dd-MM-yyyy-HH-mm-ss") + ".jpg");
                        CurrentAttachment = file;
                    }
                }, "Take Photo", async () =>
                {
                    var file = await mImageService.TakePicture(size);
                    if (file != null)
                    {
                        FileName = DateTime.Now.ToString("dd-MM-yyyy-HH-mm-ss") + ".jpg";
                        CurrentAttachment = new AttachmentInfo
                        {
                            File = file,
                            FileName = FileName,
                            ContentType = "image/jpeg"
                        };
                    }
                });
            }
            else
            {
                // With the camera button the camera opens directly and the raw bytes are wrapped
                // the same way as the camera option above.
                var file = await mImageService.TakePicture(size);
                if (file != null)
                {
                    FileName = DateTime.Now.ToString("dd-MM-yyyy-HH-mm-ss") + ".jpg";
                    CurrentAttachment = new AttachmentInfo
                    {
                        File = file,
                        FileName = FileName,
                        ContentType = "image/jpeg"
                    };
                }
            }
        }

        MvxCommand mCloseAttachmentPopupClickCommand;
        public MvxCommand CloseAttachmentPopupClickCommand
        {
            get
            {
                return mCloseAttachmentPopupClickCommand ?? (mCloseAttachmentPopupClickCommand = new MvxCommand(CloseAttachmentPopupClick));
            }
        }

        /// <summary>
        /// Only hides the popup; CurrentAttachment and FileName stay set until the next
        /// UploadAttachmentClick resets them.
        /// </summary>
        void CloseAttachmentPopupClick()
        {
            if (View != null)
                View.HideUploadPopup();
        }

        MvxCommand mDoneClickCommand;
        public MvxCommand DoneClickCommand
        {
            get
            {
                return mDoneClickCommand ?? (mDoneClickCommand = new MvxCommand(DoneClick));
            }
        }

        /// <summary>
        /// Uploads CurrentAttachment to the current job. The guards run in order (job,
        /// connectivity, file, type), and each failure stops with a toast or silently. If
        /// ShowProgress returns false, no upload is attempted.
        /// </summary>
        async void DoneClick()
        {
            if (ParentVm.Job == null)
                return;

            if (!CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.");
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
            if (!mProgressService.ShowProgress())
                return;
            try
            {
                string waterMarkStr = await WatermarkHelper.GetWaterMark();
                // The watermark is appended after " # ", and Trim removes only the outer
                // whitespace. For example, an empty description with watermark "W" is sent as "#
                // W".
                var desc = string.Format("{0} # {1}", FileDescription, waterMarkStr).Trim();
                // The length sent is the raw byte count of the file, not the length of the base64
                // string.
                var fileLength = CurrentAttachment.File.Length;
                var fileBase64 = Convert.ToBase64String(CurrentAttachment.File);

                // "FinalEnd" is sent only for an upload started by RequireAfterImage
                // (mNeedBackToHistory true, mIsStart false); every other upload sends null.
                var metaData = mNeedBackToHistory ? (mIsStart ? null : "FinalEnd") : null;

                var response = await mApiService.AddAttachment("OWork", ParentVm.Job.ObjectID,
                                        SelectedAttachmentType.ObjectID,
                                        FileName,
                                        desc,
                                        CurrentAttachment.ContentType,
                                        fileLength,
                                        fileBase64,
                                        metaData);

                // A null response leaves the popup open and the flags unchanged, so the user can
                // retry.
                if (response != null)
                {
                    if (View != null)
                        View.HideUploadPopup();
                    // refreshList true reloads only the attachment list, which keeps the types and
                    // the current type selection.
                    await GetDataAsync(false, true);

                    mMessageboxService.ShowToast("Added!");
                    if (mNeedBackToHistory)
                    {
                        // The flag is cleared before the callback, so later ordinary uploads do
                        // not return to the history again.
                        mNeedBackToHistory = false;
                        mParentVm.WorkAssignmentHistoryVm.BackFromAttachment(mIsStart);
                    }
                }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }
            // Reached after success, after a null response and after session expiry.
            mPlatformService.HideNetworkIndicator();
            mProgressService.HideProgress();
        }

        MvxCommand<string> mAttachmentTypeItemClickCommand;
        public MvxCommand<string> AttachmentTypeItemClickCommand
        {
            get
            {
                return mAttachmentTypeItemClickCommand ?? (mAttachmentTypeItemClickCommand = new MvxCommand<string>(AttachmentTypeItemClick));
            }
        }

        /// <summary>
        /// On Android the first type click is ignored and only clears this flag; every later click
        /// is handled normally.
        /// </summary>
        bool isFirstAttachmentTypeLoading;

        void AttachmentTypeItemClick(string typeName)
        {
            if (isFirstAttachmentTypeLoading && mPlatformService.OS == MobileOS.Android)
            {
                isFirstAttachmentTypeLoading = false;
                return;
            }

            // "--" clears the selection without touching the chosen file.
            if (typeName.Equals("--"))
            {
                SelectedAttachmentType = null;
                return;
            }
            // typeName must be one of AttachmentTypeNames. That list is built in the same order as
            // AttachmentTypes, so the same index selects the matching type.
            int index = AttachmentTypeNames.IndexOf(typeName);
            SelectedAttachmentType = AttachmentTypes[index];
            // The chosen file is discarded because the new type can switch between camera-only and
            // gallery-or-camera mode.
            FileName = "";
            CurrentAttachment = null;
            HasCameraBtn = SelectedAttachmentType.ObjectNumber.Contains("takephoto");
        }

        MvxCommand<string> mResolutionItemClickCommand;
        public MvxCommand<string> ResolutionItemClickCommand
        {
            get
            {
                return mResolutionItemClickCommand ?? (mResolutionItemClickCommand = new MvxCommand<string>(ResolutionItemClick));
            }
        }

        /// <summary>
        /// The chosen file is discarded because it was captured or scaled at the previous
        /// resolution size.
        /// </summary>
        void ResolutionItemClick(string typeName)
        {
            SelectedResolution = typeName;
            CurrentAttachment = null;
            FileName = string.Empty;
        }
        #endregion

        #region Public

        /// <summary>
        /// For a new job the work number shows "--"; otherwise it stays as it is until GetDataAsync
        /// sets it from the job.
        /// </summary>
        public void InitData()
        {
            if (ParentVm.IsNew)
                WorkNumber = "--";
        }

        /// <summary>
        /// Loads the screen data for ParentVm.Job. hasProgress false skips the indicator and
        /// progress, which suits callers that manage their own. refreshList true skips reloading
        /// the types so the current selection is kept. Work number, editability and
        /// ParentVm.HasSave are updated before the connectivity check, so they change even when
        /// offline.
        /// </summary>
        public async Task GetDataAsync(bool hasProgress = true, bool refreshList = false)
        {
            if (ParentVm.Job == null)
                return;

            var job = ParentVm.Job;
            WorkNumber = job.ObjectNumber;

            // Editable only in the listed activity codes. When CurrentActivity is null, IsEditable
            // keeps its previous value.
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
                        {
                            IsEditable = true;
                            break;
                        }
                    default:
                        {
                            IsEditable = false;
                            break;
                        }
                }
            }

            ParentVm.HasSave = false;

            if (!CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.");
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
                if (!refreshList)
                {
                    // Clearing first means an empty or failed type response leaves no types and no
                    // selection.
                    AttachmentTypes.Clear();
                    AttachmentTypeNames.Clear();
                    SelectedAttachmentType = null;

                    var typeResp = await mApiService.GetAttachmentTypes();
                    if (typeResp != null && typeResp.List != null && typeResp.List.Count > 0)
                    {
                        AttachmentTypes = typeResp.List;
                        // Names are projected in the same order as the types, which the index
                        // lookups in AttachmentTypeItemClick and the Require methods depend on.
                        AttachmentTypeNames = typeResp.List.Select(item => { return item.ObjectName; }).ToList();
                        // Defaults to the first type and derives the camera mode from it, as
                        // AttachmentTypeItemClick does.
                        SelectedAttachmentType = AttachmentTypes[0];
                        HasCameraBtn = SelectedAttachmentType.ObjectNumber.Contains("takephoto");
                    }
                }

                // The list is cleared before the request, so it stays empty if the request returns
                // nothing or the session expires.
                Attachments.Clear();
                var response = await mApiService.GetAttachments("OWork", ParentVm.Job.ObjectID);
                if (response != null
                    && response.List != null
                    && response.List.Count > 0)
                {
                    Attachments.AddRange(response.List.Select(item =>
                    {
                        return new AttachmentItemViewModel(this, item);
                    }));
                    // For example, three attachments give "3", which displays as "3 items total".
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
        /// Returns false only when the job already has an attachment whose type name is "Before
        /// Image". Otherwise it switches to the attachment tab, reloads types and list without its
        /// own progress, preselects the "Before Image" type (or the first type when none has that
        /// name), waits 200 ms and opens the upload popup, then returns true. A null response or
        /// session expiry also returns true.
        /// </summary>
        public async Task<bool> RequireBeforeImage()
        {
            try
            {
                var response = await mApiService.GetAttachments("OWork", ParentVm.Job.ObjectID);
                if (response != null)
                {
                    if (response.List == null || response.List.All(item => { return !item.AttachmentType.ObjectName.Equals("Before Image"); }))
                    {
                        ParentVm.TabAttachmentClickCommand.Execute();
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
                        // After a successful upload, DoneClick sends null metadata and calls
                        // BackFromAttachment(true).
                        mNeedBackToHistory = true;
                        mIsStart = true;
                        await Task.Delay(200);
                        UploadAttachmentClick();
                        return true;
                    }
                    return false;
                }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }
            return true;
        }

        /// <summary>
        /// Mirrors RequireBeforeImage for "After Image". Because mIsStart is false, DoneClick then
        /// sends "FinalEnd" metadata and calls BackFromAttachment(false).
        /// </summary>
        public async Task<bool> RequireAfterImage()
        {
            try
            {
                var response = await mApiService.GetAttachments("OWork", ParentVm.Job.ObjectID);
                if (response != null)
                {
                    if (response.List == null || response.List.All(item => { return !item.AttachmentType.ObjectName.Equals("After Image"); }))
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
                        await Task.Delay(200);
                        UploadAttachmentClick();
                        return true;
                    }
                    return false;
                }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }
            return true;
        }

        #endregion
    }
}

/*
 * Runs one claim screen: it creates a new claim with child items, shows an existing one, and moves
 * it through workflow actions, along with its comments and file attachments. Prepare picks the
 * mode, since a non-null BriefClaim switches to View. Initialize then either sets up an empty
 * editable form or copies the claim onto bindable properties through RefreshUIsByClaim, and
 * LoadData fetches comments and then attachments. Command handlers check input, call the API
 * service, replace Claim with the server's copy and rerun RefreshUIsByClaim, so button visibility
 * follows the claim's current workflow actions. Child items arrive through a ClaimItemMessage
 * subscription that lasts from Initialize until ViewDestroy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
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

namespace Velvivex.Core.ViewModels;

public class CreateClaimViewModel : BaseViewModel<BriefClaim>
{
    #region Fields

    /// <summary>
    /// Resolved from the IoC container in the constructor, not passed as a parameter.
    /// UploadFileClick is the only code that uses it, to pick or capture images.
    /// </summary>
    protected IImageService mImageService;
    private bool mHasTabs;
    private bool mDetailsTabSelected;
    private bool mCommentsTabSelected;
    private bool mAttachmentTabSelected;
    private string mEmployeeFullName;
    /// <summary>
    /// Bound list of child items. RefreshUIsByClaim clears and rebuilds it from
    /// Claim.DailyClaimItems, and HandleAppStateAction adds or replaces entries as messages arrive.
    /// </summary>
    private MvxObservableCollection<ChildClaimItemViewModel> mClaimItems = new MvxObservableCollection<ChildClaimItemViewModel>();
    /// <summary>
    /// Null means no date has been chosen. The save-as-draft path and the new-claim submit path
    /// stop with a toast while it is null.
    /// </summary>
    private DateTime? mDateOfClaims;
    private string mDateOfClaimsText;
    private bool mIsNew;
    private string mTitle;
    private ClaimMode mClaimMode;
    private bool mHasSaveAsDraft;
    private bool mHasApprove;
    private bool mHasQuery;
    private bool mHasReject;
    private bool mHasSubmit;
    private bool mHasCancel;
    private bool mHasAddClaimBtn;
    private bool mHasSave;
    private bool mIsEditable;
    private string mClaimNumber;
    private string mCurrentStatus;
    /// <summary>
    /// These "--" placeholders are shown until RefreshUIsByClaim fills in the real values from a
    /// loaded claim.
    /// </summary>
    private string mCreatedByText = "--";
    private string mModifiedByText = "--";
    private string mAssignedUsers = "--";
    private bool mHasDelete;
    private MvxObservableCollection<CommentItemViewModel> mComments = new MvxObservableCollection<CommentItemViewModel>();
    private string mComment = string.Empty;
    /// <summary>
    /// Holds only the count as text. The ItemsTotal getter appends the wording.
    /// </summary>
    private string mItemsTotal;
    private MvxObservableCollection<AttachmentItemViewModel> mAttachments = new MvxObservableCollection<AttachmentItemViewModel>();
    private AttachmentType mSelectedAttachmentType;
    /// <summary>
    /// AttachmentTypes and AttachmentTypeNames are parallel lists: the name at index i belongs to
    /// the type at index i. AttachmentTypeItemClick relies on this when it maps a picked name back
    /// to its type.
    /// </summary>
    private List<AttachmentType> mAttachmentTypes = new List<AttachmentType>();
    private List<string> mAttachmentTypeNames = new List<string>();
    private string mFileName;
    private string mFileDescription;
    /// <summary>
    /// A file that has been picked or photographed but not yet uploaded. DoneClick sends it, and
    /// changing the type or the resolution discards it.
    /// </summary>
    private AttachmentInfo mCurrentAttachment;
    /// <summary>
    /// True sends UploadFileClick straight to the camera. False offers a choice between gallery and
    /// camera.
    /// </summary>
    private bool mHasCameraBtn = true;
    /// <summary>
    /// UploadFileClick's switch matches these exact strings to choose an image size; any other
    /// label leaves the size at 0.
    /// </summary>
    private List<string> mResolutions = new List<string> { "Low", "Medium", "High" };
    private string mSelectedResolution = "Low";

    #endregion

    #region Commands

    /// <summary>
    /// Backing fields for commands created on demand: each public command property builds its
    /// MvxCommand on first read and returns the same instance afterwards.
    /// </summary>
    private MvxCommand mDetailsTabClickCommand;
    private MvxCommand mAttachmentsTabClickCommand;
    private MvxCommand mCommentsTabClickCommand;
    private MvxCommand mDateOfClaimsClickCommand;
    private MvxCommand mSaveAsDraftClickCommand;
    private MvxCommand mSubmitClickCommand;
    private MvxCommand mApproveClickCommand;
    private MvxCommand mRejectClickCommand;
    private MvxCommand mQueryClickCommand;
    private MvxCommand mCancelClickCommand;
    private MvxCommand<ChildClaimItemViewModel> mChildClaimItemClickCommand;
    private MvxCommand mAddClaimItemCommand;
    private MvxCommand mSaveClickCommand;
    private MvxCommand mDeleteClickCommand;
    private MvxCommand mUploadAttachmentClickCommand;
    private MvxCommand mUploadFileClickCommand;
    private MvxCommand mCloseAttachmentPopupClickCommand;
    private MvxCommand mDoneClickCommand;
    private MvxCommand<string> mAttachmentTypeItemClickCommand;
    private MvxCommand<string> mResolutionItemClickCommand;
    
    private MvxCommand mSendClickCommand;

    #endregion

    #region Constructors

    /// <summary>
    /// Constructor using IOC (Inversion of Control) injection
    /// </summary>
    /// <param name="navigationService"></param>
    /// <param name="messageboxService"></param>
    /// <param name="platformService"></param>
    /// <param name="progressService"></param>
    /// <param name="apiService"></param>
    /// <param name="cacheService"></param>
    public CreateClaimViewModel(IMvxNavigationService navigationService, IMessageboxService messageboxService, IPlatformService platformService, IProgressService progressService, IApiService apiService, ICacheService cacheService) : base(navigationService, messageboxService, progressService, platformService, apiService, cacheService)
    {
        // The container must already have IImageService registered when this view model is
        // constructed, because the lookup happens here and not on first use.
        mImageService = Mvx.IoCProvider.Resolve<IImageService>();
    }

    #endregion

    #region Properties
    /// <summary>
    /// Set by the platform view. The tab commands call it directly, so it must be set before any
    /// tab is tapped; the date picker and upload popup commands skip the call when it is null.
    /// </summary>
    public ICreateClaimView View { get; set; }

    /// <summary>
    /// False while creating a new claim. RefreshUIsByClaim turns it on once a server-side claim
    /// exists.
    /// </summary>
    public bool HasTabs
    {
        get => mHasTabs;
        set
        {
            mHasTabs = value;
            RaisePropertyChanged(() => HasTabs);
        }
    }

    /// <summary>
    /// The three tab flags are kept so that at most one is set by the tab commands; each command
    /// ignores a tap on the tab that is already active.
    /// </summary>
    public bool DetailsTabSelected
    {
        get => mDetailsTabSelected;
        set
        {
            mDetailsTabSelected = value;
            RaisePropertyChanged(() => DetailsTabSelected);
        }
    }

    public bool CommentsTabSelected
    {
        get => mCommentsTabSelected;
        set
        {
            mCommentsTabSelected = value;
            RaisePropertyChanged(() => CommentsTabSelected);
        }
    }

    public bool AttachmentTabSelected
    {
        get => mAttachmentTabSelected;
        set
        {
            mAttachmentTabSelected = value;
            RaisePropertyChanged(() => AttachmentTabSelected);
        }
    }

    /// <summary>
    /// The claim on screen. It is null while a new claim is being created, until a save or submit
    /// returns the server's copy. DoneClick, SendClickAsync, GetAttachments, GetDataAsync and
    /// SubmitActionAsync return early while it is null.
    /// </summary>
    public BriefClaim Claim { get; set; }

    public string EmployeeFullName
    {
        get => mEmployeeFullName;
        set
        {
            mEmployeeFullName = value;
            RaisePropertyChanged(() => EmployeeFullName);
        }
    }

    public MvxObservableCollection<ChildClaimItemViewModel> ClaimItems
    {
        get => mClaimItems;
        set
        {
            mClaimItems = value;
            RaisePropertyChanged(() => ClaimItems);
        }
    }

    /// <summary>
    /// The setter also rewrites DateOfClaimsText, so the formatted text always matches; setting
    /// null clears the text to empty.
    /// </summary>
    public DateTime? DateOfClaims
    {
        get => mDateOfClaims;
        set
        {
            mDateOfClaims = value;
            DateOfClaimsText = mDateOfClaims.HasValue ? mDateOfClaims.ToDateString() : string.Empty;
            RaisePropertyChanged(() => DateOfClaims);
        }
    }

    public string DateOfClaimsText
    {
        get => mDateOfClaimsText;
        set
        {
            mDateOfClaimsText = value;
            RaisePropertyChanged(() => DateOfClaimsText);
        }
    }

    /// <summary>
    /// True only in Add mode before the first save. SubmitClick uses it to choose between creating
    /// a claim and acting on an existing one.
    /// </summary>
    public bool IsNew
    {
        get => mIsNew;
        set
        {
            mIsNew = value;
            RaisePropertyChanged(() => IsNew);
        }
    }

    public string Title
    {
        get => mTitle;
        set
        {
            mTitle = value;
            RaisePropertyChanged(() => Title);
        }
    }

    /// <summary>
    /// Set to View by Prepare or after a successful save or submit. Initialize reads it once to
    /// choose how to set up the screen.
    /// </summary>
    public ClaimMode ClaimMode
    {
        get => mClaimMode;
        set
        {
            mClaimMode = value;
            RaisePropertyChanged(() => ClaimMode);
        }
    }

    /// <summary>
    /// The workflow button flags are reset to false and set again on every RefreshUIsByClaim run,
    /// so their values after loading come from the server's WorkflowActions.
    /// </summary>
    public bool HasSaveAsDraft
    {
        get => mHasSaveAsDraft;
        set
        {
            mHasSaveAsDraft = value;
            RaisePropertyChanged(() => HasSaveAsDraft);
        }
    }

    public bool HasApprove
    {
        get => mHasApprove;
        set
        {
            mHasApprove = value;
            RaisePropertyChanged(() => HasApprove);
        }
    }

    public bool HasQuery
    {
        get => mHasQuery;
        set
        {
            mHasQuery = value;
            RaisePropertyChanged(() => HasQuery);
        }
    }

    public bool HasReject
    {
        get => mHasReject;
        set
        {
            mHasReject = value;
            RaisePropertyChanged(() => HasReject);
        }
    }

    public bool HasSubmit
    {
        get => mHasSubmit;
        set
        {
            mHasSubmit = value;
            RaisePropertyChanged(() => HasSubmit);
        }
    }

    public bool HasCancel
    {
        get => mHasCancel;
        set
        {
            mHasCancel = value;
            RaisePropertyChanged(() => HasCancel);
        }
    }

    public bool HasAddClaimBtn
    {
        get => mHasAddClaimBtn;
        set
        {
            mHasAddClaimBtn = value;
            RaisePropertyChanged(() => HasAddClaimBtn);
        }
    }

    public bool HasSave
    {
        get => mHasSave;
        set
        {
            mHasSave = value;
            RaisePropertyChanged(() => HasSave);
        }
    }

    /// <summary>
    /// Controls whether rows, Add and Save are usable. RefreshUIsByClaim derives it from the Draft
    /// activity or from a submit action being offered.
    /// </summary>
    public bool IsEditable
    {
        get => mIsEditable;
        set
        {
            mIsEditable = value;
            RaisePropertyChanged(() => IsEditable);
        }
    }

    public string ClaimNumber
    {
        get => mClaimNumber;
        set
        {
            mClaimNumber = value;
            RaisePropertyChanged(() => ClaimNumber);
        }
    }

    public string CurrentStatus
    {
        get => mCurrentStatus;
        set
        {
            mCurrentStatus = value;
            RaisePropertyChanged(() => CurrentStatus);
        }
    }

    public string CreatedByText
    {
        get => mCreatedByText;
        set
        {
            mCreatedByText = value;
            RaisePropertyChanged(() => CreatedByText);
        }
    }

    public string ModifiedByText
    {
        get => mModifiedByText;
        set
        {
            mModifiedByText = value;
            RaisePropertyChanged(() => ModifiedByText);
        }
    }

    public string AssignedUsers
    {
        get => mAssignedUsers;
        set
        {
            mAssignedUsers = value;
            RaisePropertyChanged(() => AssignedUsers);
        }
    }

    /// <summary>
    /// Follows Claim.IsDeletable; a null value counts as not deletable.
    /// </summary>
    public bool HasDelete
    {
        get => mHasDelete;
        set
        {
            mHasDelete = value;
            RaisePropertyChanged(() => HasDelete);
        }
    }

    public MvxObservableCollection<CommentItemViewModel> Comments
    {
        get => mComments;
        set
        {
            mComments = value;
            RaisePropertyChanged(() => Comments);
        }
    }

    /// <summary>
    /// Text of the comment being typed. SendClickAsync clears it only after the server accepts the
    /// comment.
    /// </summary>
    public string Comment
    {
        get => mComment;
        set
        {
            mComment = value;
            RaisePropertyChanged(() => Comment);
        }
    }

    /// <summary>
    /// The getter decorates the stored count, so setting "3" reads back as "3 items total", while
    /// an unset value reads as " items total".
    /// </summary>
    public string ItemsTotal
    {
        get => $"{mItemsTotal} items total";
        set
        {
            mItemsTotal = value;
            RaisePropertyChanged(() => ItemsTotal);
        }
    }

    public MvxObservableCollection<AttachmentItemViewModel> Attachments
    {
        get => mAttachments;
        set
        {
            mAttachments = value;
            RaisePropertyChanged(() => Attachments);
        }
    }

    /// <summary>
    /// GetAttachments replaces this list as a whole. Keep AttachmentTypeNames in the same order
    /// whenever it changes.
    /// </summary>
    public List<AttachmentType> AttachmentTypes
    {
        get => mAttachmentTypes;
        set
        {
            mAttachmentTypes = value;
            RaisePropertyChanged(() => AttachmentTypes);
        }
    }

    /// <summary>
    /// Null means no type is chosen. UploadFileClick and DoneClick both refuse to go on without
    /// one.
    /// </summary>
    public AttachmentType SelectedAttachmentType
    {
        get => mSelectedAttachmentType;
        set
        {
            mSelectedAttachmentType = value;
            RaisePropertyChanged(() => SelectedAttachmentType);
        }
    }

    public List<string> AttachmentTypeNames
    {
        get => mAttachmentTypeNames;
        set
        {
            mAttachmentTypeNames = value;
            RaisePropertyChanged(() => AttachmentTypeNames);
        }
    }

    /// <summary>
    /// Name sent with the upload. It comes from the picked file or from a timestamp, and is cleared
    /// whenever the staged file is discarded.
    /// </summary>
    public string FileName
    {
        get => mFileName;
        set
        {
            mFileName = value;
            RaisePropertyChanged(() => FileName);
        }
    }

    public string FileDescription
    {
        get => mFileDescription;
        set
        {
            mFileDescription = value;
            RaisePropertyChanged(() => FileDescription);
        }
    }

    /// <summary>
    /// The staged file itself. Its File bytes and ContentType are what DoneClick uploads.
    /// </summary>
    public AttachmentInfo CurrentAttachment
    {
        get => mCurrentAttachment;
        set
        {
            mCurrentAttachment = value;
            RaisePropertyChanged(() => CurrentAttachment);
        }
    }

    public bool HasCameraBtn
    {
        get => mHasCameraBtn;
        set
        {
            mHasCameraBtn = value;
            RaisePropertyChanged(() => HasCameraBtn);
        }
    }

    public List<string> Resolutions
    {
        get => mResolutions;
        set
        {
            mResolutions = value;
            RaisePropertyChanged(() => Resolutions);
        }
    }

    /// <summary>
    /// Starts at "Low". UploadAttachmentClick resets it to the first entry of Resolutions each time
    /// the popup opens.
    /// </summary>
    public string SelectedResolution
    {
        get => mSelectedResolution;
        set
        {
            mSelectedResolution = value;
            RaisePropertyChanged(() => SelectedResolution);
        }
    }
    #endregion

    #region MvvmCross Lifecycle

    /// <summary>
    /// Runs before Initialize with the navigation parameter. A non-null claim switches to View
    /// mode; a null input leaves ClaimMode at the field's default value.
    /// </summary>
    public override void Prepare(BriefClaim input)
    {
        if (input != null)
        {
            ClaimMode = ClaimMode.View;
            Claim = input;
        }
    }

    public override async Task Initialize()
    {
        await base.Initialize();

        // Subscribes before any mode-specific setup. RegisterMessengers first drops any earlier
        // subscription, so calling it again does not subscribe twice.
        RegisterMessengers();
        switch (ClaimMode)
        {
            // A new claim starts editable, dated now and without tabs. Comments and attachments
            // are only fetched once Claim exists.
            case ClaimMode.Add:

                Title = "CREATE CLAIM";

                HasSaveAsDraft = true;
                HasSubmit = true;
                HasAddClaimBtn = true;
                IsNew = true;
                IsEditable = true;

                DateOfClaims = DateTime.Now;
                
                HasTabs = false;

                // The signed-in user's profile is kept as JSON under this settings key. A null
                // result falls back to the "--" placeholder for the employee name.
                var userInfo = JsonConvert.DeserializeObject<UserInfo>(Settings.Get<string>("KUserData", ""));
                if (userInfo != null)
                {
                    EmployeeFullName = userInfo.UserFullName ?? "--";
                }
                else
                {
                    EmployeeFullName = "--";
                }
                break;
            // Claim was already set in Prepare, so the form is filled from it straight away.
            // Comments and attachments arrive later through LoadData.
            case ClaimMode.View:
                RefreshUIsByClaim();
                break;
        }
    }

    /// <summary>
    /// GetDataAsync is async void, so this method returns before comments and attachments have
    /// loaded.
    /// </summary>
    protected override void LoadData()
    {
        base.LoadData();
        GetDataAsync();
    }

    /// <summary>
    /// The subscription is dropped before the base teardown, so no ClaimItemMessage reaches a
    /// screen that is being destroyed.
    /// </summary>
    public override void ViewDestroy(bool viewFinishing = true)
    {
        UnRegisterMessengers();
        base.ViewDestroy(viewFinishing);
    }
    #endregion

    #region Command Methods

    public MvxCommand DetailsTabClickCommand => mDetailsTabClickCommand ?? (mDetailsTabClickCommand = new MvxCommand(DetailsTabClick));

    /// <summary>
    /// A tap on the active tab does nothing. Otherwise this tab's flag alone is set true, and then
    /// the view switches page.
    /// </summary>
    private void DetailsTabClick()
    {
        if (DetailsTabSelected)
        {
            return;
        }
        DetailsTabSelected = true;
        CommentsTabSelected = false;
        AttachmentTabSelected = false;
        View.GoToTab(ClaimTab.Details);
    }

    public MvxCommand AttachmentsTabClickCommand => mAttachmentsTabClickCommand ?? (mAttachmentsTabClickCommand = new MvxCommand(AttachmentsTabClick));

    /// <summary>
    /// Same pattern as DetailsTabClick: only the attachments flag ends up true.
    /// </summary>
    private void AttachmentsTabClick()
    {
        if (AttachmentTabSelected)
        {
            return;
        }

        DetailsTabSelected = false;
        CommentsTabSelected = false;
        AttachmentTabSelected = true;
        View.GoToTab(ClaimTab.Attachments);
    }

    public MvxCommand CommentsTabClickCommand => mCommentsTabClickCommand ?? (mCommentsTabClickCommand = new MvxCommand(CommentsTabClick));

    /// <summary>
    /// Same pattern again. RejectClick and QueryClick also call this to send the user here when the
    /// claim has no comments.
    /// </summary>
    private void CommentsTabClick()
    {
        if (CommentsTabSelected)
        {
            return;
        }

        DetailsTabSelected = false;
        CommentsTabSelected = true;
        AttachmentTabSelected = false;
        View.GoToTab(ClaimTab.Comments);
    }

    public MvxCommand DateOfClaimsClickCommand => mDateOfClaimsClickCommand ?? (mDateOfClaimsClickCommand = new MvxCommand(DateOfClaimsClick));

    /// <summary>
    /// The picker starts at the current date, which may be null. The callback writes back through
    /// the DateOfClaims setter, so DateOfClaimsText updates too.
    /// </summary>
    private void DateOfClaimsClick()
    {
        if (View != null)
        {
            View.ShowDatePicker(DateOfClaims, datetime =>
            {
                DateOfClaims = datetime;
            });
        }
    }

    public MvxCommand SaveAsDraftClickCommand => mSaveAsDraftClickCommand ?? (mSaveAsDraftClickCommand = new MvxCommand(SaveAsDraftClick));

    /// <summary>
    /// Creates the claim on the server, adds each local child item to it one call at a time, and
    /// then switches the screen to View mode using the server's claim. Checks run in this order:
    /// connectivity, date present, date not in the future, at least one item. Each failed check
    /// shows a toast and returns before any progress UI appears.
    /// </summary>
    private async void SaveAsDraftClick()
    {
        if (!NetworkConnectivity.HasInternetAccess)
        {
            Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
            return;
        }

        if (DateOfClaims == null)
        {
            mMessageboxService.ShowToast("Date Of Claims is required", 1500);
            return;
        }

        // The comparison includes the time of day against local now. For example, a value of today
        // at 18:00 checked at 09:00 is rejected.
        if (DateOfClaims.Value.CompareTo(DateTime.Now) > 0)
        {
            mMessageboxService.ShowToast("Date Of Claims can't be future date", 1500);
            return;
        }

        if (ClaimItems == null || ClaimItems.Count == 0)
        {
            mMessageboxService.ShowToast("Claim Item is required", 1500);
            return;
        }

        mPlatformService.ShowNetworkIndicator();
        mProgressService.ShowProgress();

        try
        {

            // The creator ID comes from the cached user profile. When no profile is found, nothing
            // is sent and the method only hides the indicators.
            var userInfo = JsonConvert.DeserializeObject<UserInfo>(Settings.Get<string>("KUserData", ""));

            if (userInfo != null)
            {
                // There is no await between the null check above and this line, so DateOfClaims is
                // non-null here and the UtcNow fallback is not reached.
                var createClaimResult = await mApiService.CreateClaim(DateOfClaims ?? DateTime.UtcNow, userInfo.UserData.ObjectID);
                var addedItems = new List<ClaimItem>();
                if (createClaimResult != null)
                {
                    foreach (var childClaimItemViewModel in ClaimItems)
                    {
                        // Items are posted one after another, and null distance, amount and
                        // odometer values are sent as 0. An item whose call returns null is left
                        // out of addedItems, but the loop carries on.
                        var addClaimItemResult = await mApiService.AddClaimItem(createClaimResult.ObjectID, childClaimItemViewModel.ClaimItem.ClaimType, childClaimItemViewModel.ClaimItem.ClaimTypeID, childClaimItemViewModel.ClaimItem.DestinationFrom, childClaimItemViewModel.ClaimItem.DestinationTo, childClaimItemViewModel.ClaimItem.Distance ?? 0, childClaimItemViewModel.ClaimItem.Amount ?? 0, childClaimItemViewModel.ClaimItem.StartDateTime, childClaimItemViewModel.ClaimItem.EndDateTime, childClaimItemViewModel.ClaimItem.Remarks, childClaimItemViewModel.ClaimItem.VehicleNumber, childClaimItemViewModel.ClaimItem.OdometerFrom ?? 0, childClaimItemViewModel.ClaimItem.OdometerTo ?? 0);
                        if (addClaimItemResult != null)
                        {
                            addedItems.Add(addClaimItemResult);
                        }
                    }

                    Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Save claim successfully", 1500);
                    // Broadcasts the new claim so other UpdateDataMessage subscribers can refresh;
                    // HasProgress false asks them not to show their own overlay.
                    Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new UpdateDataMessage<BriefClaim>(this, UpdateType.Refresh, createClaimResult) { HasProgress = false });
                    // Go to UI View
                    ClaimMode = ClaimMode.View;
                    // The create response is given only the items that succeeded, so
                    // RefreshUIsByClaim rebuilds ClaimItems from the server's copies instead of
                    // the local rows.
                    createClaimResult.DailyClaimItems = addedItems;
                    Claim = createClaimResult;
                    RefreshUIsByClaim();
                    // Loads attachment types and the still-empty attachment list for the new
                    // claim. hasProgress is false because this method's overlay is already
                    // showing.
                    await GetAttachments(false);

                }
            }
        }
        catch (SessionExpiredException)
        {
            // Session expiry is handled here; the indicators are still hidden by the lines below.
            HandleSessionExpiredAsync();
        }

        mPlatformService.HideNetworkIndicator();
        mProgressService.HideProgress();
    }

    public MvxCommand SubmitClickCommand => mSubmitClickCommand ?? (mSubmitClickCommand = new MvxCommand(SubmitClick));

    /// <summary>
    /// For a new claim, this repeats the create-and-add sequence of SaveAsDraftClick and then
    /// submits the claim for approval. For an existing claim, it hands over to SubmitActionAsync.
    /// </summary>
    private async void SubmitClick()
    {
        if (!NetworkConnectivity.HasInternetAccess)
        {
            Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
            return;
        }

        // The date checks apply only to new claims. Submitting an existing claim does not send the
        // date.
        if (IsNew)
        {
            if (DateOfClaims == null)
            {
                mMessageboxService.ShowToast("Date Of Claims is required", 1500);
                return;
            }

            if (DateOfClaims.Value.CompareTo(DateTime.Now) > 0)
            {
                mMessageboxService.ShowToast("Date Of Claims can't be future date", 1500);
                return;
            }
        }

        if (ClaimItems == null || ClaimItems.Count == 0)
        {
            mMessageboxService.ShowToast("Claim Item is required", 1500);
            return;
        }

        mPlatformService.ShowNetworkIndicator();
        mProgressService.ShowProgress();

        try
        {
            if (IsNew)
            {
                var userInfo = JsonConvert.DeserializeObject<UserInfo>(Settings.Get<string>("KUserData", ""));
                if (userInfo != null)
                {
                    var createClaimResult = await mApiService.CreateClaim(DateOfClaims ?? DateTime.UtcNow, userInfo.UserData.ObjectID);
                    var addedItems = new List<ClaimItem>();
                    if (createClaimResult != null)
                    {
                        foreach (var childClaimItemViewModel in ClaimItems)
                        {
                            var addClaimItemResult = await mApiService.AddClaimItem(createClaimResult.ObjectID, childClaimItemViewModel.ClaimItem.ClaimType, childClaimItemViewModel.ClaimItem.ClaimTypeID, childClaimItemViewModel.ClaimItem.DestinationFrom, childClaimItemViewModel.ClaimItem.DestinationTo, childClaimItemViewModel.ClaimItem.Distance ?? 0, childClaimItemViewModel.ClaimItem.Amount ?? 0, childClaimItemViewModel.ClaimItem.StartDateTime, childClaimItemViewModel.ClaimItem.EndDateTime, childClaimItemViewModel.ClaimItem.Remarks, childClaimItemViewModel.ClaimItem.VehicleNumber, childClaimItemViewModel.ClaimItem.OdometerFrom ?? 0, childClaimItemViewModel.ClaimItem.OdometerTo ?? 0);
                            if (addClaimItemResult != null)
                            {
                                addedItems.Add(addClaimItemResult);
                            }
                        }
                        
                        // Submission is tried only if at least one item reached the server. With
                        // zero added items the claim stays a draft.
                        if (addedItems.Count > 0)
                        {
                            var submitClaimResult = await mApiService.SubmitClaimtAction(createClaimResult.ObjectID, "SubmitForApproval");
                            // Published before the submit result is checked, so listeners refresh
                            // even when the submit call returns null.
                            Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new UpdateDataMessage<BriefClaim>(this, UpdateType.Refresh, createClaimResult) { HasProgress = false });
                            // A null submit result falls back to the same outcome as
                            // save-as-draft: the created draft is shown with the items that were
                            // added.
                            if (submitClaimResult != null)
                            {
                                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Submit claim successfully", 1500);
                                // Go to UI View
                                ClaimMode = ClaimMode.View;
                                // On success the submit response becomes Claim, so the rows come
                                // from its DailyClaimItems and not from addedItems.
                                Claim = submitClaimResult;
                                RefreshUIsByClaim();
                                await GetAttachments(false);
                            }
                            else
                            {
                                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Saved as draft", 1500);
                                ClaimMode = ClaimMode.View;
                                createClaimResult.DailyClaimItems = addedItems;
                                Claim = createClaimResult;
                                RefreshUIsByClaim();
                                await GetAttachments(false);
                            }
                        }
                        else
                        {
                            Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Saved as draft", 1500);
                            ClaimMode = ClaimMode.View;
                            // No item reached the server, so the draft is shown with an empty item
                            // list.
                            createClaimResult.DailyClaimItems = new List<ClaimItem>();
                            Claim = createClaimResult;
                            RefreshUIsByClaim();
                            await GetAttachments(false);
                        }
                    }
                }
            }
            else
            {
                // hasProgress is false because this method already shows the indicators and hides
                // them below.
                await SubmitActionAsync("SubmitForApproval", false);
            }
        }
        catch (SessionExpiredException)
        {
            HandleSessionExpiredAsync();
        }

        mPlatformService.HideNetworkIndicator();
        mProgressService.HideProgress();
    }

    public MvxCommand ApproveClickCommand => mApproveClickCommand ?? (mApproveClickCommand = new MvxCommand(ApproveClickAsync));

    /// <summary>
    /// SubmitActionAsync shows and hides its own indicators and toasts for this action.
    /// </summary>
    private void ApproveClickAsync()
    {
        SubmitActionAsync("Approve");
    }

    public MvxCommand RejectClickCommand => mRejectClickCommand ?? (mRejectClickCommand = new MvxCommand(RejectClick));

    /// <summary>
    /// A reject goes ahead only when the claim has at least one comment. With none, the user is
    /// moved to the Comments tab and nothing is sent.
    /// </summary>
    private async void RejectClick()
    {
        if (Comments.Count == 0)
        {
            CommentsTabClick();
            return;
        }
        await SubmitActionAsync("Reject");
    }

    public MvxCommand QueryClickCommand => mQueryClickCommand ?? (mQueryClickCommand = new MvxCommand(QueryClick));

    /// <summary>
    /// Same comment requirement as RejectClick, applied to a query.
    /// </summary>
    private async void QueryClick()
    {
        if (Comments.Count == 0)
        {
            CommentsTabClick();
            return;
        }
        await SubmitActionAsync("Query");
    }

    public MvxCommand CancelClickCommand => mCancelClickCommand ?? (mCancelClickCommand = new MvxCommand(CancelClick));

    /// <summary>
    /// Sends the Cancel workflow action with no comment or confirmation step.
    /// </summary>
    private void CancelClick()
    {
        
        SubmitActionAsync("Cancel");
    }

    public MvxCommand<ChildClaimItemViewModel> ChildClaimItemClickCommand => mChildClaimItemClickCommand ?? (mChildClaimItemClickCommand = new MvxCommand<ChildClaimItemViewModel>(ChildClaimItemClick));

    /// <summary>
    /// Opens the item editor for an existing row. It passes the parent claim (null for an unsaved
    /// claim) and whether editing is allowed. HandleAppStateAction applies Add and Replace
    /// ClaimItemMessages to ClaimItems.
    /// </summary>
    private void ChildClaimItemClick(ChildClaimItemViewModel item)
    {
        var inputAddClaimItem = new InputAddClaimItem
        {
            Claim = Claim,
            ClaimItem = item.ClaimItem,
            IsEditable = IsEditable
        };
        mNavigationService.Navigate<AddClaimItemViewModel, InputAddClaimItem>(inputAddClaimItem);
    }


    public MvxCommand AddClaimItemCommand => mAddClaimItemCommand ?? (mAddClaimItemCommand = new MvxCommand(AddClaimItem));

    /// <summary>
    /// Opens the editor with no item and with editing always allowed, whatever IsEditable currently
    /// is.
    /// </summary>
    private void AddClaimItem()
    {
        var inputAddClaimItem = new InputAddClaimItem
        {
            Claim = Claim,
            IsEditable = true
        };
        mNavigationService.Navigate<AddClaimItemViewModel, InputAddClaimItem>(inputAddClaimItem);
    }


    public MvxCommand SaveClickCommand => mSaveClickCommand ?? (mSaveClickCommand = new MvxCommand(SaveClickAsync));

    /// <summary>
    /// Sends only the claim ID and date to UpdateClaim. At least one item must exist locally, but
    /// the items are not sent. Claim is not replaced and the screen is not refreshed from the
    /// result; only a broadcast goes out.
    /// </summary>
    private async void SaveClickAsync()
    {
        if (!NetworkConnectivity.HasInternetAccess)
        {
            Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
            return;
        }

        if (ClaimItems == null || ClaimItems.Count == 0)
        {
            mMessageboxService.ShowToast("Claim Item is required", 1500);
            return;
        }

        mPlatformService.ShowNetworkIndicator();
        mProgressService.ShowProgress();

        try
        {
            var result = await mApiService.UpdateClaim(Claim.ObjectID, DateOfClaims);
            if (result != null)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Updated!", 1500);
                Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new UpdateDataMessage<BriefClaim>(this, UpdateType.Refresh, result) { HasProgress = false });
            }
        }
        catch (SessionExpiredException)
        {
            HandleSessionExpiredAsync();
        }

        mPlatformService.HideNetworkIndicator();
        mProgressService.HideProgress();
    }

    public MvxCommand DeleteClickCommand => mDeleteClickCommand ?? (mDeleteClickCommand = new MvxCommand(DeleteClick));


    /// <summary>
    /// Deletes the whole claim. Only a response with Status 1 counts as success; then a refresh is
    /// broadcast without a claim payload, a toast is shown and the screen closes.
    /// </summary>
    private async void DeleteClick()
    {
        if (!NetworkConnectivity.HasInternetAccess)
        {
            Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
            return;
        }

        mPlatformService.ShowNetworkIndicator();
        mProgressService.ShowProgress();

        try
        {
            var result = await mApiService.DeleteClaim(Claim.ObjectID);
            if (result != null && result.Status == 1)
            {
                Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new UpdateDataMessage<BriefClaim>(this, UpdateType.Refresh) { HasProgress = true });
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Deleted!", 1500);
                await mNavigationService.Close(this);
            }
        }
        catch (SessionExpiredException)
        {
            HandleSessionExpiredAsync();
        }

        mPlatformService.HideNetworkIndicator();
        mProgressService.HideProgress();
    }

    public MvxCommand UploadAttachmentClickCommand => mUploadAttachmentClickCommand ?? (mUploadAttachmentClickCommand = new MvxCommand(UploadAttachmentClick));

    /// <summary>
    /// Opens the popup, then resets the staged upload: no file, empty name and description, and the
    /// first resolution ("Low" with the default list).
    /// </summary>
    private void UploadAttachmentClick()
    {
        if (View != null)
        {
            View.ShowUploadPopup();
        }
        CurrentAttachment = null;
        FileName = string.Empty;
        FileDescription = string.Empty;
        SelectedResolution = Resolutions[0];
    }

    public MvxCommand UploadFileClickCommand => mUploadFileClickCommand ?? (mUploadFileClickCommand = new MvxCommand(UploadFileClick));

    /// <summary>
    /// Records whether the first AttachmentTypeItemClick on Android has been skipped yet. Once
    /// cleared it is never set back to true.
    /// </summary>
    private bool isFirstAttachmentTypeLoading = true;


    /// <summary>
    /// Chooses the image size from SelectedResolution, then either offers gallery or camera, or
    /// goes straight to the camera, depending on HasCameraBtn. The result is only staged in
    /// CurrentAttachment and FileName; DoneClick does the upload.
    /// </summary>
    private async void UploadFileClick()
    {
        if (SelectedAttachmentType == null)
        {
            mMessageboxService.ShowToast("Attachment type is required", 1500);
            return;
        }
        int size = 0;
        // Turns the resolution label into a size from AppConstants. A label other than the three
        // cases leaves size at 0.
        switch (SelectedResolution)
        {
            case "Low":
                {
                    size = AppConstants.LowImageSize;
                    break;
                }
            case "Medium":
                {
                    size = AppConstants.MediumImageSize;
                    break;
                }
            case "High":
                {
                    size = AppConstants.HighImageSize;
                    break;
                }
        }

        // HasCameraBtn false means the type also accepts existing files, so the user chooses
        // between gallery and camera.
        if (!HasCameraBtn) // Upload file (gallery)
        {
            mMessageboxService.ShowOptions("Upload File", "Choose an option:", "Gallery",
            async () => 
            {
               var result1 = await mImageService.SelectPhotoFromLibrary(size);

                if (result1 != null)
                {
                    mMessageboxService.ShowToast("Selected", 1500);
                    // Keeps the library's file name when there is one. Otherwise it builds a
                    // day-month-year-hour-minute-second name ending in .jpg.
                    FileName = result1.FileName ?? $"{DateTime.Now:dd-MM-yyyy-HH-mm-ss}.jpg";
                    CurrentAttachment = result1;
                }
            }
            , "Take Photo",
            async () =>
            { 
                // The camera returns raw bytes, so an AttachmentInfo is built here with a
                // timestamp name and a JPEG content type.
                var imageByteResult = await mImageService.TakePicture(size);
                if (imageByteResult != null)
                {
                    FileName = $"{DateTime.Now:dd-MM-yyyy-HH-mm-ss}.jpg";
                    CurrentAttachment = new AttachmentInfo
                    {
                        File = imageByteResult,
                        FileName = FileName,
                        ContentType = "image/jpeg"
                    };
                }
            },
            true);
        }
        else // Take Photo
        {
            // Take photo and then upload attachment file 
            byte[] imageByteResult = await mImageService.TakePicture(size);
            // A null result, such as a dismissed camera, leaves the previous staged file and name
            // unchanged.
            if (imageByteResult != null)
            {
                FileName = $"{DateTime.Now:dd-MM-yyyy-HH-mm-ss}.jpg";
                CurrentAttachment = new AttachmentInfo
                {
                    File = imageByteResult,
                    FileName = FileName,
                    ContentType = "image/jpeg"
                };
            }
        }
    }

    public MvxCommand CloseAttachmentPopupClickCommand => mCloseAttachmentPopupClickCommand ?? (mCloseAttachmentPopupClickCommand = new MvxCommand(CloseAttachmentPopupClick));

    /// <summary>
    /// Only hides the popup. The staged file stays in CurrentAttachment until the next
    /// UploadAttachmentClick resets it.
    /// </summary>
    private void CloseAttachmentPopupClick()
    {
        if (View != null)
        {
            View.HideUploadPopup();
        }
    }

    public MvxCommand DoneClickCommand => mDoneClickCommand ?? (mDoneClickCommand = new MvxCommand(DoneClick));

    /// <summary>
    /// Uploads the staged file to the current claim. The file is sent base64-encoded together with
    /// its byte length, and a watermark is added to the description after " # ".
    /// </summary>
    private async void DoneClick()
    {
        if (Claim == null)
        {
            return;
        }

        if (!NetworkConnectivity.HasInternetAccess)
        {
            Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
            return;
        }

        if (CurrentAttachment == null)
        {
            mMessageboxService.ShowToast("Please select attachment file.", 1500);
            return;
        }

        if (SelectedAttachmentType == null)
        {
            mMessageboxService.ShowToast("Please select attachment type", 1500);
            return;
        }


        mPlatformService.ShowNetworkIndicator();
        mProgressService.ShowProgress();

        try
        {
            var waterMark = await WatermarkHelper.GetWaterMark();
            // With FileDescription "Receipt" and watermark W this becomes "Receipt # W". With an
            // empty or null description, Trim turns " # W" into "# W".
            var description = $"{FileDescription} # {waterMark}".Trim();
            // The size is the raw byte count before base64 encoding, which makes the payload about
            // a third larger.
            var attachmentSize = CurrentAttachment.File.Length;
            var file64 = Convert.ToBase64String(CurrentAttachment.File);
            // "OClaim" is the object-type string used for this claim in every attachment and
            // comment call in this class.
            var result = await mApiService.AddAttachment("OClaim",Claim.ObjectID, SelectedAttachmentType.ObjectID, FileName, description, CurrentAttachment.ContentType, attachmentSize, file64);
            if (result != null)
            {
                if (View != null)
                {
                    View.HideUploadPopup();
                }
                // refreshList true reloads only the attachment list and ItemsTotal, so the user's
                // current type selection is kept.
                await GetAttachments(false, true);
                mMessageboxService.ShowToast("Added!", 1500);
            }
        }
        catch (SessionExpiredException)
        {
            HandleSessionExpiredAsync();
        }

        mPlatformService.HideNetworkIndicator();
        mProgressService.HideProgress();

    }

    public MvxCommand<string> AttachmentTypeItemClickCommand => mAttachmentTypeItemClickCommand ?? (mAttachmentTypeItemClickCommand = new MvxCommand<string>(AttachmentTypeItemClick));

    /// <summary>
    /// Maps a picked name back to its type through the parallel lists; "--" clears the selection. A
    /// real pick discards any staged file and recomputes HasCameraBtn from whether the type's
    /// ObjectNumber contains "takephoto".
    /// </summary>
    private void AttachmentTypeItemClick(string typeName)
    { 

        // On Android the first call is ignored once. On other platforms the flag stays true and
        // every call goes ahead.
        if (isFirstAttachmentTypeLoading && mPlatformService.OS == OS.Droid)
        {
            isFirstAttachmentTypeLoading = false;
            return;
        }
        if (typeName.Equals("--"))
        {
            SelectedAttachmentType = null;
            return;
        }
        // IndexOf returns the first match, so if two types share a name, the earlier type is
        // always chosen.
        var idx = AttachmentTypeNames.IndexOf(typeName);
        SelectedAttachmentType = AttachmentTypes[idx];
        FileName = "";
        CurrentAttachment = null;
        HasCameraBtn = SelectedAttachmentType.ObjectNumber.Contains("takephoto");
    }

    public MvxCommand<string> ResolutionItemClickCommand => mResolutionItemClickCommand ?? (mResolutionItemClickCommand = new MvxCommand<string>(ResolutionItemClick));

    /// <summary>
    /// Any staged file was captured at the old size, so it is discarded and the next capture uses
    /// the new resolution.
    /// </summary>
    private void ResolutionItemClick(string typeName)
    {
        SelectedResolution = typeName;
        CurrentAttachment = null;
        FileName = string.Empty;
    }

    public MvxCommand SendClickCommand => mSendClickCommand ?? (mSendClickCommand = new MvxCommand(SendClickAsync));

    /// <summary>
    /// Posts the typed comment. On success it clears the input and inserts the returned comment at
    /// index 0, without reloading the whole list.
    /// </summary>
    private async void SendClickAsync()
    {
        if (Claim == null)
        {
            return;
        }

        // Checked before connectivity. Whitespace-only text is not empty, so it passes this check.
        if (string.IsNullOrEmpty(Comment))
        {
            mMessageboxService.ShowToast("Please leave your comment first", 1500);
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
            var result = await mApiService.SendComment(Claim.ObjectID, Comment, "OClaim");

            if (result != null)
            {
                Comment = string.Empty;
                Comments.Insert(0, new CommentItemViewModel(this, result));
            }
        }
        catch (SessionExpiredException)
        {
            HandleSessionExpiredAsync();
        }

        mPlatformService.HideNetworkIndicator();
        mProgressService.HideProgress();
    }

    #endregion

    #region API Methods

    /// <summary>
    /// Returns true only when the API returns a non-null result. The finally block hides the
    /// indicators on every exit from the try, including the early return of true.
    /// </summary>
    public async Task<bool> DeleteClaimItem(string id)
    {
        if (!NetworkConnectivity.HasInternetAccess)
        {
            Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
            return false;
        }

        mPlatformService.ShowNetworkIndicator();
        mProgressService.ShowProgress();
        try
        {
            var result = await mApiService.DeleteClaimItem(Claim.ObjectID, id);
            if (result != null)
            {
                return true;
            }
        }
        catch (SessionExpiredException)
        {
            HandleSessionExpiredAsync();
        }
        finally
        {
            mPlatformService.HideNetworkIndicator();
            mProgressService.HideProgress();
        }

        return false;
    }


    /// <summary>
    /// With refreshList false, it first reloads the attachment types and selects the first one. It
    /// then always reloads the attachment list and ItemsTotal. Callers that already show an overlay
    /// pass hasProgress false.
    /// </summary>
    public async Task GetAttachments(bool hasProgress = true, bool refreshList = false)
    {
        if (Claim == null)
        {
            return;
        }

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
            if (!refreshList)
            {
                // Cleared in place before the fetch. If the fetch returns nothing, the lists stay
                // empty and no type is selected.
                AttachmentTypes.Clear();
                AttachmentTypeNames.Clear();
                SelectedAttachmentType = null;

                var listAttT = await mApiService.GetAttachmentTypes();

                if (listAttT != null && listAttT.List != null && listAttT.List.Count > 0)
                {
                    AttachmentTypes = listAttT.List;
                    AttachmentTypeNames = listAttT.List.Select(item => item.ObjectName).ToList();
                    SelectedAttachmentType = AttachmentTypes[0];
                    // Like AttachmentTypeItemClick, the default first type also decides whether
                    // the camera-only flow applies.
                    HasCameraBtn = SelectedAttachmentType.ObjectNumber.Contains("takephoto");
                }
            }

            // Cleared before the fetch, so the list is empty while the request is running and
            // stays empty if the request gives nothing back.
            Attachments.Clear();

            var list = await mApiService.GetAttachments("OClaim", Claim.ObjectID);

            if (list != null && list.List != null && list.List.Count > 0)
            {
                Attachments.AddRange(list.List.Select(item => new AttachmentItemViewModel(this, item)));
                // For example, three attachments give ItemsTotal "3", which reads back as "3 items
                // total".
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
    /// Loads comments and then attachments, with types, under a single progress overlay. It needs
    /// Claim, so in Add mode it returns immediately.
    /// </summary>
    public async void GetDataAsync()
    {
        if (Claim == null)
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
            // Comments are cleared before the request, so RejectClick and QueryClick see zero
            // comments until it completes.
            Comments.Clear();

            var list = await mApiService.GetComments(Claim.ObjectID, "OClaim");

            if (list != null && list.List != null)
            {
                Comments.AddRange(list.List.Select(item => new CommentItemViewModel(this, item)));
            }
            // Get Attachment List
            await GetAttachments(false);
        }
        catch (SessionExpiredException)
        {
            HandleSessionExpiredAsync();
        }

        mPlatformService.HideNetworkIndicator();
        mProgressService.HideProgress();
    }


    /// <summary>
    /// Runs a named workflow action, using the ActionCode strings matched in RefreshUIsByClaim, on
    /// the current claim. On a non-null result the server's claim replaces Claim, and
    /// RefreshUIsByClaim works out which actions are offered next.
    /// </summary>
    private async Task SubmitActionAsync(string action, bool hasProgress = true)
    {
        if (Claim == null || string.IsNullOrEmpty(action))
        {
            return;
        }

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
            var result = await mApiService.SubmitClaimtAction(Claim.ObjectID, action);

            if (result != null)
            {
                // The same toast appears for every action, including Approve, Reject, Query and
                // Cancel.
                mMessageboxService.ShowToast("Submitted!", 1500);
                Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new UpdateDataMessage<BriefClaim>(this, UpdateType.Refresh, result) { HasProgress = false });
                ClaimMode = ClaimMode.View;
                Claim = result;
                RefreshUIsByClaim();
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

    #region
    /// <summary>
    /// Copies Claim onto the bound properties and requires Claim to be non-null. All workflow
    /// buttons are hidden first, then one is switched on for each ActionCode in
    /// CurrentActivity.WorkflowActions.
    /// </summary>
    private void RefreshUIsByClaim()
    {
        IsNew = false;
        HasSaveAsDraft = false;
        HasSubmit = false;
        HasApprove = false;
        HasQuery = false;
        HasReject = false;
        HasCancel = false;

        Title = "CLAIM";

        bool isDraftActivity = false;

        // View mode always starts on Details. The other tab flags are not reset here and keep
        // their earlier values.
        HasTabs = true;
        DetailsTabSelected = true;

        DateOfClaims = Claim.DateOfClaims;

        HasDelete = Claim.IsDeletable ?? false;

        if (Claim.CurrentActivity != null)
        {
            if (Claim.CurrentActivity.WorkflowActions != null)
            {
                // A Draft activity is detected only when WorkflowActions is non-null. A Draft
                // activity with a null action list counts as not draft.
                isDraftActivity = Claim.CurrentActivity.CurrentActivityCode == "Draft";
                var list = Claim.CurrentActivity.WorkflowActions;
                foreach (var w in list)
                {
                    // Unknown codes are ignored. For example, actions [SubmitForApproval, Cancel]
                    // show Submit and Cancel, and HasSubmit also makes the claim editable.
                    switch (w.ActionCode)
                    {
                        case "Approve":
                            HasApprove = true;
                            break;
                        case "Query":
                            HasQuery = true;
                            break;
                        case "Reject":
                            HasReject = true;
                            break;
                        case "SubmitForApproval":
                            HasSubmit = true;
                            break;
                        case "Cancel":
                            HasCancel = true;
                            break;
                    }
                }
            }
        }
        // Editable when the activity is Draft or a submit is offered. The Add-item and Save
        // buttons follow the same flag.
        IsEditable = isDraftActivity || HasSubmit;
        HasAddClaimBtn = IsEditable;
        HasSave = IsEditable;

        ClaimNumber = Claim.ObjectNumber;

        // For example, creator X with a known time gives "X on" followed by the formatted time,
        // and a claim with neither gives "-- on --".
        CreatedByText = $"{Claim.CreatedUser ?? "--"} on {(!Claim.CreatedDateTime.HasValue ? "--" : Claim.CreatedDateTime.ToDateTimeString())}";
        ModifiedByText = $"{Claim.ModifiedUser ?? "--"} on {(!Claim.ModifiedDateTime.HasValue ? "--" : Claim.ModifiedDateTime.ToDateTimeString())}";

        AssignedUsers = Claim.AssignedUsersString;

        // A non-null CurrentActivity with a null name shows "--" and does not fall back to the
        // claim-level CurrentActivityName.
        if (Claim.CurrentActivity != null)
        {
            CurrentStatus = Claim.CurrentActivity.CurrentActivityName ?? "--";
        }
        else
        {
            CurrentStatus = Claim.CurrentActivityName ?? "--";
        }

        // In View mode the employee name comes from the claim's technician, not from the signed-in
        // user as in Add mode.
        if (Claim.Technician != null)
        {
            EmployeeFullName = Claim.Technician.TechnicianName ?? "--";
        }
        else
        {
            EmployeeFullName = "--";
        }
        // Rebuilt from DailyClaimItems each time, so any row not in that list is dropped.
        // IsEditable is passed on so each row knows whether it may be changed.
        ClaimItems.Clear();
        // Refresh child claim item
        if (Claim.DailyClaimItems != null)
        {
            var data = Claim.DailyClaimItems.Select(item => new ChildClaimItemViewModel(this, item, IsEditable));
            ClaimItems.AddRange(data);
        }
    }

    /// <summary>
    /// Unsubscribes first so that at most one subscription is held. Delivery is on the main thread,
    /// so the handler can change the bound collection directly.
    /// </summary>
    public void RegisterMessengers()
    {
        UnRegisterMessengers();
        subscriptionToken = Mvx.IoCProvider.Resolve<IMvxMessenger>().SubscribeOnMainThread<ClaimItemMessage>(HandleAppStateAction);
    }

    /// <summary>
    /// Add appends an editable row. Replace finds the row whose ClaimItem equals OldItem, removes
    /// it and appends the new item at the end, so a replaced row moves to the bottom. If OldItem is
    /// not found, the new item is still appended. Rows added here are always editable, whatever
    /// IsEditable is.
    /// </summary>
    private async void HandleAppStateAction(ClaimItemMessage obj)
    {
        switch (obj.Type)
        {
            case ClaimItemType.Add:
                ClaimItems.Add(new ChildClaimItemViewModel(this, obj.Item, true));
                break;
            case ClaimItemType.Replace:
                var index = ClaimItems.Select(item => item.ClaimItem).ToList().IndexOf(obj.OldItem);
                if (index >= 0)
                {
                    ClaimItems.RemoveAt(index);
                }
                ClaimItems.Add(new ChildClaimItemViewModel(this, obj.Item, true));
                break;
        }
    }

    /// <summary>
    /// Holding this token keeps the subscription alive, because the MvvmCross messenger keeps
    /// subscribers by weak reference by default.
    /// </summary>
    private MvxSubscriptionToken subscriptionToken;

    /// <summary>
    /// Does nothing when no subscription is held, and clears the token so a second call also does
    /// nothing.
    /// </summary>
    public void UnRegisterMessengers()
    {
        if (subscriptionToken != null)
        {
            Mvx.IoCProvider.Resolve<IMvxMessenger>().Unsubscribe<ClaimItemMessage>(subscriptionToken);
            subscriptionToken = null;
        }
    }
    #endregion
}

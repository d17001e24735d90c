/*
 * Drives a claim screen that either creates a new claim or shows an existing one and moves it
 * through workflow actions by calling IApiService. Prepare switches to view mode when a claim is
 * passed in. Initialize then either fills a blank create form from the stored user record, or
 * calls RefreshUIsByClaim, which derives the title, button flags, editability and child item rows
 * from the claim's current activity. Each action command checks connectivity, shows progress,
 * calls the API and handles SessionExpiredException; on success it usually replaces Claim,
 * rebuilds the UI and publishes an UpdateDataMessage. Item edits made on the item screen come back
 * as ClaimItemMessage through a subscription made in Initialize and removed in ViewDestroy, and
 * the attachment popup commands share their type, resolution and file state with GetAttachments.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.Platform;
using MvvmCross.Plugins.Messenger;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Plugin.Settings;
using velvivex.core.Exceptions;
using velvivex.core.Helpers;
using velvivex.core.Messengers;
using velvivex.core.Models;
using velvivex.core.Services;
using velvivex.core.ViewModels.Items;

#endregion

namespace velvivex.core.ViewModels
{
    /// <summary>
    /// The BriefClaim type argument is the navigation parameter type, which reaches this class
    /// through Prepare.
    /// </summary>
    public class CreateClaimViewModel : BaseViewModel<BriefClaim>
    {
        /// <summary>
        /// Resolved from the Mvx container in the constructor rather than injected. It captures or
        /// picks an image scaled to the pixel size chosen in UploadFileClick.
        /// </summary>
        protected IImageService mImageService;

        /// <summary>
        /// Every collection and list is created non-null here, so later Clear, AddRange and Insert
        /// calls need no null checks. The "--" placeholders stay visible until RefreshUIsByClaim or
        /// Initialize replaces them.
        /// </summary>
        public CreateClaimViewModel(IMvxNavigationService navigationService,
            IMessageboxService messageboxService,
            IPlatformService platformService,
            IProgressService progressService,
            IApiService apiService,
            ICacheService cacheService)
            : base(navigationService, messageboxService, progressService, platformService, apiService, cacheService)
        {
            mClaimItems = new MvxObservableCollection<ChildClaimItemViewModel>();
            mCreatedByText = "--";
            mModifiedByText = "--";
            mAssignedUsers = "--";
            mComments = new MvxObservableCollection<CommentItemViewModel>();
            mComment = string.Empty;
            mAttachments = new MvxObservableCollection<AttachmentItemViewModel>();
            mAttachmentTypes = new List<AttachmentType>();
            mAttachmentTypeNames = new List<string>();
            mHasCameraBtn = true;
            // Order and spelling matter: UploadAttachmentClick resets the choice to
            // Resolutions[0], and UploadFileClick maps these exact strings to pixel sizes.
            mResolutions = new List<string>
            {
                "Low",
                "Medium",
                "High"
            };
            mSelectedResolution = "Low";
            // Lets AttachmentTypeItemClick ignore the first selection event on iOS. The flag is
            // cleared only on that platform.
            isFirstAttachmentTypeLoading = true;
            mImageService = Mvx.Resolve<IImageService>();
        }

        /// <summary>
        /// Assigned by the platform view. The tab handlers call it without a null check, so it must
        /// be set before any tab command runs; the other callers tolerate null.
        /// </summary>
        public ICreateClaimView View { get; set; }

        private bool mHasTabs;

        /// <summary>
        /// False while creating a claim and set to true by RefreshUIsByClaim, so tabs only appear
        /// once a claim exists on the server.
        /// </summary>
        public bool HasTabs
        {
            get { return mHasTabs; }
            set
            {
                mHasTabs = value;
                RaisePropertyChanged(() => HasTabs);
            }
        }

        /// <summary>
        /// This flag and the two tab flags below are kept mutually exclusive by the three tab click
        /// handlers.
        /// </summary>
        private bool mDetailsTabSelected;

        public bool DetailsTabSelected
        {
            get { return mDetailsTabSelected; }
            set
            {
                mDetailsTabSelected = value;
                RaisePropertyChanged(() => DetailsTabSelected);
            }
        }

        private bool mCommentsTabSelected;

        public bool CommentsTabSelected
        {
            get { return mCommentsTabSelected; }
            set
            {
                mCommentsTabSelected = value;
                RaisePropertyChanged(() => CommentsTabSelected);
            }
        }

        private bool mAttachmentTabSelected;

        public bool AttachmentTabSelected
        {
            get { return mAttachmentTabSelected; }
            set
            {
                mAttachmentTabSelected = value;
                RaisePropertyChanged(() => AttachmentTabSelected);
            }
        }

        /// <summary>
        /// Raises no change notification. It is null in create mode until the first save, and the
        /// guards in DoneClick, SendClickAsync, GetAttachments, GetDataAsync and SubmitActionAsync
        /// depend on that.
        /// </summary>
        public BriefClaim Claim { get; set; }

        private string mEmployeeFullName;

        public string EmployeeFullName
        {
            get { return mEmployeeFullName; }
            set
            {
                mEmployeeFullName = value;
                RaisePropertyChanged(() => EmployeeFullName);
            }
        }

        private MvxObservableCollection<ChildClaimItemViewModel> mClaimItems;

        public MvxObservableCollection<ChildClaimItemViewModel> ClaimItems
        {
            get { return mClaimItems; }
            set
            {
                mClaimItems = value;
                RaisePropertyChanged(() => ClaimItems);
            }
        }

        private DateTime? mDateOfClaims;

        public DateTime? DateOfClaims
        {
            get { return mDateOfClaims; }
            set
            {
                mDateOfClaims = value;
                // Keeps the display text in step with the date. Null gives an empty string, and
                // the text notification fires before the date's own notification.
                DateOfClaimsText = mDateOfClaims.HasValue ? DateHelper.ToDateString(mDateOfClaims) : string.Empty;
                RaisePropertyChanged(() => DateOfClaims);
            }
        }

        private string mDateOfClaimsText;

        public string DateOfClaimsText
        {
            get { return mDateOfClaimsText; }
            set
            {
                mDateOfClaimsText = value;
                RaisePropertyChanged(() => DateOfClaimsText);
            }
        }

        /// <summary>
        /// True only in create mode. It decides whether SubmitClick validates the date and creates
        /// the claim first, or submits the existing claim.
        /// </summary>
        private bool mIsNew;

        public bool IsNew
        {
            get { return mIsNew; }
            set
            {
                mIsNew = value;
                RaisePropertyChanged(() => IsNew);
            }
        }

        private string mTitle;

        public string Title
        {
            get { return mTitle; }
            set
            {
                mTitle = value;
                RaisePropertyChanged(() => Title);
            }
        }

        /// <summary>
        /// Initialize only acts on Add and View. Any other value leaves the screen as the
        /// constructor built it.
        /// </summary>
        private ClaimMode mClaimMode;

        public ClaimMode ClaimMode
        {
            get { return mClaimMode; }
            set
            {
                mClaimMode = value;
                RaisePropertyChanged(() => ClaimMode);
            }
        }

        /// <summary>
        /// In view mode RefreshUIsByClaim resets this flag and the Has* flags below, then turns
        /// them on only for workflow actions the claim offers.
        /// </summary>
        private bool mHasSaveAsDraft;

        public bool HasSaveAsDraft
        {
            get { return mHasSaveAsDraft; }
            set
            {
                mHasSaveAsDraft = value;
                RaisePropertyChanged(() => HasSaveAsDraft);
            }
        }

        private bool mHasApprove;

        public bool HasApprove
        {
            get { return mHasApprove; }
            set
            {
                mHasApprove = value;
                RaisePropertyChanged(() => HasApprove);
            }
        }

        private bool mHasQuery;

        public bool HasQuery
        {
            get { return mHasQuery; }
            set
            {
                mHasQuery = value;
                RaisePropertyChanged(() => HasQuery);
            }
        }

        private bool mHasReject;

        public bool HasReject
        {
            get { return mHasReject; }
            set
            {
                mHasReject = value;
                RaisePropertyChanged(() => HasReject);
            }
        }

        private bool mHasSubmit;

        public bool HasSubmit
        {
            get { return mHasSubmit; }
            set
            {
                mHasSubmit = value;
                RaisePropertyChanged(() => HasSubmit);
            }
        }

        private bool mHasCancel;

        public bool HasCancel
        {
            get { return mHasCancel; }
            set
            {
                mHasCancel = value;
                RaisePropertyChanged(() => HasCancel);
            }
        }

        private bool mHasAddClaimBtn;

        public bool HasAddClaimBtn
        {
            get { return mHasAddClaimBtn; }
            set
            {
                mHasAddClaimBtn = value;
                RaisePropertyChanged(() => HasAddClaimBtn);
            }
        }

        private bool mHasSave;

        public bool HasSave
        {
            get { return mHasSave; }
            set
            {
                mHasSave = value;
                RaisePropertyChanged(() => HasSave);
            }
        }

        /// <summary>
        /// True in create mode. In view mode it is true when the activity code is "Draft" or
        /// SubmitForApproval is offered, and it is handed to each item row and to the item screen.
        /// </summary>
        private bool mIsEditable;

        public bool IsEditable
        {
            get { return mIsEditable; }
            set
            {
                mIsEditable = value;
                RaisePropertyChanged(() => IsEditable);
            }
        }

        private string mClaimNumber;

        public string ClaimNumber
        {
            get { return mClaimNumber; }
            set
            {
                mClaimNumber = value;
                RaisePropertyChanged(() => ClaimNumber);
            }
        }

        private string mCurrentStatus;

        public string CurrentStatus
        {
            get { return mCurrentStatus; }
            set
            {
                mCurrentStatus = value;
                RaisePropertyChanged(() => CurrentStatus);
            }
        }

        /// <summary>
        /// Filled by RefreshUIsByClaim as "user on date", with "--" for a missing user or missing
        /// date.
        /// </summary>
        private string mCreatedByText;

        public string CreatedByText
        {
            get { return mCreatedByText; }
            set
            {
                mCreatedByText = value;
                RaisePropertyChanged(() => CreatedByText);
            }
        }

        private string mModifiedByText;

        public string ModifiedByText
        {
            get { return mModifiedByText; }
            set
            {
                mModifiedByText = value;
                RaisePropertyChanged(() => ModifiedByText);
            }
        }

        private string mAssignedUsers;

        public string AssignedUsers
        {
            get { return mAssignedUsers; }
            set
            {
                mAssignedUsers = value;
                RaisePropertyChanged(() => AssignedUsers);
            }
        }

        /// <summary>
        /// Taken from Claim.IsDeletable, with a null value treated as false.
        /// </summary>
        private bool mHasDelete;

        public bool HasDelete
        {
            get { return mHasDelete; }
            set
            {
                mHasDelete = value;
                RaisePropertyChanged(() => HasDelete);
            }
        }

        /// <summary>
        /// The item count gates Reject and Query: while it is zero, those commands open the
        /// comments tab instead of acting.
        /// </summary>
        private MvxObservableCollection<CommentItemViewModel> mComments;

        public MvxObservableCollection<CommentItemViewModel> Comments
        {
            get { return mComments; }
            set
            {
                mComments = value;
                RaisePropertyChanged(() => Comments);
            }
        }

        /// <summary>
        /// Draft text of the comment input. It is cleared only after the server accepts the
        /// comment.
        /// </summary>
        private string mComment;

        public string Comment
        {
            get { return mComment; }
            set
            {
                mComment = value;
                RaisePropertyChanged(() => Comment);
            }
        }

        /// <summary>
        /// A null input leaves ClaimMode and Claim unchanged. A non-null input switches to view
        /// mode, and RefreshUIsByClaim later needs that claim.
        /// </summary>
        public override void Prepare(BriefClaim input)
        {
            if (input != null)
            {
                ClaimMode = ClaimMode.View;
                Claim = input;
            }
        }

        /// <summary>
        /// The base initialization runs first. The messenger is registered before the mode switch
        /// so item messages are received in both create and view mode.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();
            RegisterMessengers();
            switch (ClaimMode)
            {
                case ClaimMode.Add:
                    Title = "CREATE CLAIM";
                    HasSaveAsDraft = true;
                    HasSubmit = true;
                    HasAddClaimBtn = true;
                    IsNew = true;
                    IsEditable = true;
                    DateOfClaims = DateTime.Now;
                    HasTabs = false;
                    // The signed-in user's record is read as JSON from the settings key
                    // "KUserData". When deserialization yields null, or the name is null, the name
                    // shows "--".
                    var userData = JsonConvert.DeserializeObject<UserInfo>(CrossSettings.Current.GetValueOrDefault("KUserData", ""));
                    if (userData != null)
                    {
                        EmployeeFullName = userData.UserFullName ?? "--";
                    }
                    else
                    {
                        EmployeeFullName = "--";
                    }
                    break;
                case ClaimMode.View:
                    // View mode requires Claim to be set by Prepare, because RefreshUIsByClaim
                    // reads it without a null check.
                    RefreshUIsByClaim();
                    break;
            }
        }

        /// <summary>
        /// GetDataAsync is async void and fires without being awaited. It returns at once when
        /// Claim is null, so nothing loads in create mode.
        /// </summary>
        protected override void LoadData()
        {
            base.LoadData();
            GetDataAsync();
        }

        /// <summary>
        /// Holds the ClaimItemMessage subscription so that UnRegisterMessengers can release it.
        /// </summary>
        private MvxSubscriptionToken subscriptionToken;

        /// <summary>
        /// Unsubscribes before base teardown so that no item messages reach this instance after its
        /// view is gone.
        /// </summary>
        public override void ViewDestroy(bool viewFinishing = true)
        {
            UnRegisterMessengers();
            base.ViewDestroy(viewFinishing);
        }

        /// <summary>
        /// Each command is created on first access and cached, so bindings always receive the same
        /// instance.
        /// </summary>
        private MvxCommand mDetailsTabClickCommand;

        public MvxCommand DetailsTabClickCommand
        {
            get { return mDetailsTabClickCommand ?? (mDetailsTabClickCommand = new MvxCommand(DetailsTabClick)); }
        }

        /// <summary>
        /// Returns early when the tab is already selected, so View.GoToTab is not called again.
        /// Clearing the other two flags keeps exactly one tab selected.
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

        private MvxCommand mAttachmentsTabClickCommand;

        public MvxCommand AttachmentsTabClickCommand
        {
            get { return mAttachmentsTabClickCommand ?? (mAttachmentsTabClickCommand = new MvxCommand(AttachmentsTabClick)); }
        }

        /// <summary>
        /// Same pattern as DetailsTabClick, targeting the attachments tab.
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

        private MvxCommand mCommentsTabClickCommand;

        public MvxCommand CommentsTabClickCommand
        {
            get { return mCommentsTabClickCommand ?? (mCommentsTabClickCommand = new MvxCommand(CommentsTabClick)); }
        }

        /// <summary>
        /// Same pattern as the other tab handlers. RejectClick and QueryClick also call it directly
        /// to send the user to write a comment.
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

        private MvxCommand mDateOfClaimsClickCommand;

        public MvxCommand DateOfClaimsClickCommand
        {
            get { return mDateOfClaimsClickCommand ?? (mDateOfClaimsClickCommand = new MvxCommand(DateOfClaimsClick)); }
        }

        /// <summary>
        /// The picker opens on the current date. Its callback assigns through the DateOfClaims
        /// setter, so DateOfClaimsText updates too. Without a View nothing happens.
        /// </summary>
        private void DateOfClaimsClick()
        {
            View?.ShowDatePicker(DateOfClaims, datetime =>
            {
                DateOfClaims = datetime;
            });
        }

        private MvxCommand mSaveAsDraftClickCommand;

        public MvxCommand SaveAsDraftClickCommand
        {
            get { return mSaveAsDraftClickCommand ?? (mSaveAsDraftClickCommand = new MvxCommand(SaveAsDraftClick)); }
        }

        /// <summary>
        /// Checks run in this order: connectivity, date present, date not in the future, at least
        /// one item. Saving then takes two steps: the claim header is created, then each row is
        /// sent with its own AddClaimItem call, in collection order.
        /// </summary>
        private async void SaveAsDraftClick()
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }
            if (!DateOfClaims.HasValue)
            {
                mMessageboxService.ShowToast("Date Of Claims is required", 1500);
                return;
            }
            // A positive CompareTo means the date is later than now. The default set in Initialize
            // is earlier than any later click, so it passes.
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
            // If the progress dialog reports it could not be shown, the command stops before
            // calling the API.
            var isShowing = mProgressService.ShowProgress();
            if (!isShowing)
            {
                return;
            }
            try
            {
                var userData = JsonConvert.DeserializeObject<UserInfo>(CrossSettings.Current.GetValueOrDefault("KUserData", ""));
                if (userData != null)
                {
                    // The date was already checked to have a value, so the UtcNow fallback is not
                    // reached here. The employee is identified by the ObjectID of the stored user.
                    var rs = await mApiService.CreateClaim(DateOfClaims ?? DateTime.UtcNow, userData.UserData.ObjectID);
                    var addedItems = new List<ClaimItem>();
                    if (rs != null)
                    {
                        // Items are sent one at a time and the loop continues past failures. For
                        // example, with three rows where only the second returns null, the claim
                        // ends with two entries in addedItems.
                        foreach (
                            var claimItem in ClaimItems)
                        {
                            // Null numeric fields are sent as 0, so an empty distance, amount or
                            // odometer reaches the API as zero.
                            var ciItem = await mApiService.AddClaimItem(rs.ObjectID, claimItem.ClaimItem.ClaimType,
                                claimItem.ClaimItem.ClaimTypeID, claimItem.ClaimItem.DestinationFrom,
                                claimItem.ClaimItem.DestinationTo, claimItem.ClaimItem.Distance ?? 0,
                                claimItem.ClaimItem.Amount ?? 0, claimItem.ClaimItem.StartDateTime,
                                claimItem.ClaimItem.EndDateTime, claimItem.ClaimItem.Remarks,
                                claimItem.ClaimItem.VehicleNumber,
                                claimItem.ClaimItem.OdometerFrom ?? 0, 
                                claimItem.ClaimItem.OdometerTo ?? 0);
                            if (ciItem != null)
                            {
                                addedItems.Add(ciItem);
                                MvxTrace.Warning("Added Claim Item");
                            }
                        }
                        Mvx.Resolve<IMessageboxService>().ShowToast("Save claim successfully", 1500);

                        // Lets other subscribers to UpdateDataMessage<BriefClaim> refresh with the
                        // new claim. HasProgress is false because this screen already shows
                        // progress.
                        Mvx.Resolve<IMvxMessenger>()
                            .Publish(new UpdateDataMessage<BriefClaim>(this, UpdateType.Refresh, rs, null)
                            {
                                HasProgress = false
                            });
                        ClaimMode = ClaimMode.View;
                        // The created claim gets only the items the server accepted, before
                        // RefreshUIsByClaim rebuilds ClaimItems from DailyClaimItems.
                        rs.DailyClaimItems = addedItems;
                        Claim = rs;
                        RefreshUIsByClaim();
                        // Loads the attachment types and list without a second progress dialog,
                        // since this method's progress is still showing.
                        await GetAttachments(false, false);
                    }
                }
            }
            catch (SessionExpiredException)
            {
                // Only SessionExpiredException is handled here, and the handler is called without
                // awaiting it.
                HandleSessionExpiredAsync();
            }
            // Runs after either a normal finish or a session expiry, and hides what this method
            // showed.
            mPlatformService.HideNetworkIndicator();
            mProgressService.HideProgress();
        }

        private MvxCommand mSubmitClickCommand;

        public MvxCommand SubmitClickCommand
        {
            get { return mSubmitClickCommand ?? (mSubmitClickCommand = new MvxCommand(SubmitClick)); }
        }

        /// <summary>
        /// Date checks apply only to a new claim; an existing claim's date is not checked again
        /// here. The item check applies in both cases.
        /// </summary>
        private async void SubmitClick()
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }
            if (IsNew)
            {
                if (!DateOfClaims.HasValue)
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
            var isShowing = mProgressService.ShowProgress();
            if (!isShowing)
            {
                return;
            }
            try
            {
                if (IsNew)
                {
                    var userData = JsonConvert.DeserializeObject<UserInfo>(CrossSettings.Current.GetValueOrDefault("KUserData", ""));
                    if (userData != null)
                    {
                        // For a new claim, submitting first repeats the save-as-draft sequence:
                        // create the header, then add each item.
                        var rs = await mApiService.CreateClaim(DateOfClaims ?? DateTime.UtcNow, userData.UserData.ObjectID);
                        var addedItems = new List<ClaimItem>();
                        if (rs != null)
                        {
                            foreach (
                                var claimItem in ClaimItems)
                            {
                                var ciItem = await
                                    mApiService.AddClaimItem(rs.ObjectID,
                                        claimItem.ClaimItem.ClaimType, claimItem.ClaimItem.ClaimTypeID,
                                        claimItem.ClaimItem.DestinationFrom,
                                        claimItem.ClaimItem.DestinationTo, claimItem.ClaimItem.Distance ?? 0,
                                        claimItem.ClaimItem.Amount ?? 0,
                                        claimItem.ClaimItem.StartDateTime, claimItem.ClaimItem.EndDateTime,
                                        claimItem.ClaimItem.Remarks,
                                        claimItem.ClaimItem.VehicleNumber,
                                        claimItem.ClaimItem.OdometerFrom ?? 0,
                                        claimItem.ClaimItem.OdometerTo ?? 0);
                                if (ciItem != null)
                                {
                                    addedItems.Add(ciItem);
                                    MvxTrace.Warning("Added Claim Item");
                                }
                            }
                            // Submission is tried only if at least one item was stored. If every
                            // AddClaimItem returned null, the claim is left as an empty draft (see
                            // the else branch).
                            if (addedItems.Count > 0)
                            {
                                var submitRes =
                                    await mApiService.SubmitClaimtAction(rs.ObjectID, "SubmitForApproval");

                                // Published with the draft claim before the submit result is
                                // checked, so subscribers refresh whether or not submission
                                // succeeded.
                                Mvx.Resolve<IMvxMessenger>()
                                    .Publish(new UpdateDataMessage<BriefClaim>(this, UpdateType.Refresh, rs, null)
                                    {
                                        HasProgress = false
                                    });
                                if (submitRes != null)
                                {
                                    Mvx.Resolve<IMessageboxService>().ShowToast("Submit claim successfully", 1500);
                                    ClaimMode = ClaimMode.View;
                                    // The submit response becomes the new Claim as returned. Its
                                    // DailyClaimItems come from the server, not from addedItems.
                                    Claim = submitRes;
                                    RefreshUIsByClaim();
                                    await GetAttachments(false, false);
                                }
                                else
                                {
                                    // A null submit result still leaves a saved draft, so the
                                    // screen switches to view mode showing that draft and the
                                    // items that were added.
                                    Mvx.Resolve<IMessageboxService>().ShowToast("Saved as draft", 1500);
                                    ClaimMode = ClaimMode.View;
                                    rs.DailyClaimItems = addedItems;
                                    Claim = rs;
                                    RefreshUIsByClaim();
                                    await GetAttachments(false, false);
                                }
                            }
                            else
                            {
                                Mvx.Resolve<IMessageboxService>().ShowToast("Saved as draft", 1500);
                                ClaimMode = ClaimMode.View;
                                rs.DailyClaimItems = new List<ClaimItem>();
                                Claim = rs;
                                RefreshUIsByClaim();
                                await GetAttachments(false, false);
                            }
                        }
                    }
                }
                else
                {
                    // Passes hasProgress false because this method already shows progress and
                    // hides it below.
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

        private MvxCommand mApproveClickCommand;

        public MvxCommand ApproveClickCommand
        {
            get { return mApproveClickCommand ?? (mApproveClickCommand = new MvxCommand(ApproveClickAsync)); }
        }

        /// <summary>
        /// The Approve action shows its own progress. The returned task is not awaited, so the
        /// command returns immediately.
        /// </summary>
        private void ApproveClickAsync()
        {
            SubmitActionAsync("Approve", true);
        }

        private MvxCommand mRejectClickCommand;

        public MvxCommand RejectClickCommand
        {
            get { return mRejectClickCommand ?? (mRejectClickCommand = new MvxCommand(RejectClick)); }
        }

        /// <summary>
        /// Any existing comment satisfies the check. With none, the user is taken to the comments
        /// tab and no action is sent.
        /// </summary>
        private async void RejectClick()
        {
            if (Comments.Count == 0)
            {
                CommentsTabClick();
                return;
            }
            await SubmitActionAsync("Reject", true);
         }

        private MvxCommand mQueryClickCommand;

        public MvxCommand QueryClickCommand
        {
            get { return mQueryClickCommand ?? (mQueryClickCommand = new MvxCommand(QueryClick)); }
        }

        /// <summary>
        /// Same rule as RejectClick: at least one comment must be loaded or added before a Query is
        /// sent.
        /// </summary>
        private async void QueryClick()
        {
            if (Comments.Count == 0)
            {
                CommentsTabClick();
                return;
            }
            await SubmitActionAsync("Query", true);
        }

        private MvxCommand mCancelClickCommand;

        public MvxCommand CancelClickCommand
        {
            get { return mCancelClickCommand ?? (mCancelClickCommand = new MvxCommand(CancelClick)); }
        }

        /// <summary>
        /// Sends the Cancel action with its own progress, without awaiting the task.
        /// </summary>
        private void CancelClick()
        {
            SubmitActionAsync("Cancel", true);
        }

        private MvxCommand<ChildClaimItemViewModel> mChildClaimItemClickCommand;

        public MvxCommand<ChildClaimItemViewModel> ChildClaimItemClickCommand
        {
            get
            {
                return mChildClaimItemClickCommand ?? (mChildClaimItemClickCommand = new MvxCommand<ChildClaimItemViewModel>(ChildClaimItemClick));
            }
        }

        /// <summary>
        /// Opens the item screen with the current claim (null in create mode), the tapped item and
        /// the current editability. Edits come back as a ClaimItemMessage of type Replace.
        /// </summary>
        private void ChildClaimItemClick(ChildClaimItemViewModel item)
        {
            var input = new InputAddClaimItem
            {
                Claim = Claim,
                ClaimItem = item.ClaimItem,
                IsEditable = IsEditable
            };
            mNavigationService.Navigate<AddClaimItemViewModel, InputAddClaimItem>(input);
        }

        private MvxCommand mAddClaimItemCommand;

        public MvxCommand AddClaimItemCommand
        {
            get
            {
                return mAddClaimItemCommand ?? (mAddClaimItemCommand = new MvxCommand(AddClaimItem));
            }
        }

        /// <summary>
        /// A new item is always editable. The item screen reports it back as a ClaimItemMessage of
        /// type Add.
        /// </summary>
        private void AddClaimItem()
        {
            var input = new InputAddClaimItem
            {
                Claim = Claim,
                IsEditable = true
            };
            mNavigationService.Navigate<AddClaimItemViewModel, InputAddClaimItem>(input);
        }

        private MvxCommand mSaveClickCommand;

        public MvxCommand SaveClickCommand
        {
            get { return mSaveClickCommand ?? (mSaveClickCommand = new MvxCommand(SaveClickAsync)); }
        }

        /// <summary>
        /// Sends only the claim's date to UpdateClaim; rows are not sent here. It needs a non-null
        /// Claim, so it applies only in view mode, where HasSave can be true.
        /// </summary>
        private async void SaveClickAsync()
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }
            if (ClaimItems == null || ClaimItems.Count == 0)
            {
                mMessageboxService.ShowToast("Claim Item is required", 1500);
                return;
            }
            mPlatformService.ShowNetworkIndicator();
            var isShowing = mProgressService.ShowProgress();
            if (!isShowing)
            {
                return;
            }
            try
            {
                // DateOfClaims may be null at this point, since this path does not validate the
                // date.
                var saveRes = await mApiService.UpdateClaim(Claim.ObjectID, DateOfClaims);
                if (saveRes != null)
                {
                    // On success the local Claim is not replaced; only a toast and a refresh
                    // message follow.
                    Mvx.Resolve<IMessageboxService>().ShowToast("Updated!", 1500);
                    Mvx.Resolve<IMvxMessenger>()
                        .Publish(new UpdateDataMessage<BriefClaim>(this, UpdateType.Refresh, saveRes, null)
                        {
                            HasProgress = false
                        });
                }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }
            mPlatformService.HideNetworkIndicator();
            mProgressService.HideProgress();
        }

        private MvxCommand mDeleteClickCommand;

        public MvxCommand DeleteClickCommand
        {
            get { return mDeleteClickCommand ?? (mDeleteClickCommand = new MvxCommand(DeleteClick)); }
        }

        /// <summary>
        /// Deletes the whole claim. There is no confirmation step in this method.
        /// </summary>
        private async void DeleteClick()
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }
            mPlatformService.ShowNetworkIndicator();
            var isShowing = mProgressService.ShowProgress();
            if (!isShowing)
            {
                return;
            }
            try
            {
                var deleteRes = await mApiService.DeleteClaim(Claim.ObjectID);
                // Success requires a non-null result with Status equal to 1. Any other result
                // leaves the screen open without a message.
                if (deleteRes != null && deleteRes.Status == 1)
                {
                    // Publishes with a null claim and HasProgress true, so subscribers refresh
                    // without a specific claim.
                    Mvx.Resolve<IMvxMessenger>()
                        .Publish(new UpdateDataMessage<BriefClaim>(this, UpdateType.Refresh, null, null)
                        {
                            HasProgress = true
                        });
                    Mvx.Resolve<IMessageboxService>().ShowToast("Deleted!", 1500);
                    // The progress is hidden after the close has been awaited.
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

        private MvxObservableCollection<AttachmentItemViewModel> mAttachments;

        public MvxObservableCollection<AttachmentItemViewModel> Attachments
        {
            get { return mAttachments; }
            set
            {
                mAttachments = value;
                RaisePropertyChanged(() => Attachments);
            }
        }

        private List<AttachmentType> mAttachmentTypes;

        public List<AttachmentType> AttachmentTypes
        {
            get { return mAttachmentTypes; }
            set
            {
                mAttachmentTypes = value;
                RaisePropertyChanged(() => AttachmentTypes);
            }
        }

        private AttachmentType mSelectedAttachmentType;

        public AttachmentType SelectedAttachmentType
        {
            get { return mSelectedAttachmentType; }
            set
            {
                mSelectedAttachmentType = value;
                RaisePropertyChanged(() => SelectedAttachmentType);
            }
        }

        private List<string> mAttachmentTypeNames;

        public List<string> AttachmentTypeNames
        {
            get { return mAttachmentTypeNames; }
            set
            {
                mAttachmentTypeNames = value;
                RaisePropertyChanged(() => AttachmentTypeNames);
            }
        }

        private string mFileName;

        public string FileName
        {
            get { return mFileName; }
            set
            {
                mFileName = value;
                RaisePropertyChanged(() => FileName);
            }
        }

        private string mFileDescription;

        public string FileDescription
        {
            get { return mFileDescription; }
            set
            {
                mFileDescription = value;
                RaisePropertyChanged(() => FileDescription);
            }
        }

        /// <summary>
        /// The getter always appends a suffix: setting "3" reads back as "3 items total". Before
        /// the first load the stored value is null, which interpolates as empty text.
        /// </summary>
        private string mItemsTotal;

        public string ItemsTotal
        {
            get { return $"{mItemsTotal} items total"; }
            set
            {
                mItemsTotal = value;
                RaisePropertyChanged(() => ItemsTotal);
            }
        }

        private MvxCommand mUploadAttachmentClickCommand;

        public MvxCommand UploadAttachmentClickCommand
        {
            get { return mUploadAttachmentClickCommand ?? (mUploadAttachmentClickCommand = new MvxCommand(UploadAttachmentClick)); }
        }

        /// <summary>
        /// Opens the upload popup and resets the per-upload state, with the resolution back to
        /// "Low". The selected attachment type is kept.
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

        /// <summary>
        /// The file picked or captured in the popup. DoneClick requires it, and changing the type
        /// or resolution clears it.
        /// </summary>
        private AttachmentInfo mCurrentAttachment;

        public AttachmentInfo CurrentAttachment
        {
            get { return mCurrentAttachment; }
            set
            {
                mCurrentAttachment = value;
                RaisePropertyChanged(() => CurrentAttachment);
            }
        }

        /// <summary>
        /// Set from whether the selected type's ObjectNumber contains "takephoto". When true the
        /// camera opens directly; when false the user chooses between gallery and camera.
        /// </summary>
        private bool mHasCameraBtn;

        public bool HasCameraBtn
        {
            get { return mHasCameraBtn; }
            set
            {
                mHasCameraBtn = value;
                RaisePropertyChanged(() => HasCameraBtn);
            }
        }

        private List<string> mResolutions;

        public List<string> Resolutions
        {
            get { return mResolutions; }
            set
            {
                mResolutions = value;
                RaisePropertyChanged(() => Resolutions);
            }
        }

        private string mSelectedResolution;

        public string SelectedResolution
        {
            get { return mSelectedResolution; }
            set
            {
                mSelectedResolution = value;
                RaisePropertyChanged(() => SelectedResolution);
            }
        }

        private MvxCommand mUploadFileClickCommand;

        public MvxCommand UploadFileClickCommand
        {
            get { return mUploadFileClickCommand ?? (mUploadFileClickCommand = new MvxCommand(UploadFileClick)); }
        }

        /// <summary>
        /// The resolution maps to a pixel size: "Low" gives 480, "Medium" 720 and "High" 1080. Any
        /// other string leaves 0. Both local functions capture that size.
        /// </summary>
        private async void UploadFileClick()
        {
            if (SelectedAttachmentType == null)
            {
                mMessageboxService.ShowToast("Attachment type is required", 1500);
                return;
            }
            var size = 0;
            switch (SelectedResolution)
            {
                case "Low":
                    size = 480;
                    break;
                case "Medium":
                    size = 720;
                    break;
                case "High":
                    size = 1080;
                    break;
            }
            // A type without "takephoto" offers a choice of gallery or camera, handled by the
            // local functions below; otherwise the camera opens at once.
            if (HasCameraBtn == false)
            {
                mMessageboxService.ShowOptions(
                    "Upload File", "Choose an option:", "Gallery", OnGalleryActionAsync, "Take Photo",
                    OnCameraActionAsync, true);
            }
            else
            {
                var image = await mImageService.TakePicture(size);
                if (image != null)
                {
                    // The name follows a day-month-year-hour-minute-second pattern with a .jpg
                    // extension, so two captures in the same second get the same name.
                    FileName = DateTime.Now.ToString("dd-MM-yyyy-HH-mm-ss") + ".jpg";
                    CurrentAttachment = new AttachmentInfo()
                    {
                        File = image,
                        FileName = FileName,
                        ContentType = "image/jpeg"
                    };
                }
            }
            // Uses the picked file's own name when present; the ?? applies to the whole
            // timestamp-plus-extension expression. The picked AttachmentInfo is used as returned,
            // with its own content type.
            async void OnGalleryActionAsync()
            {
                var picked = await mImageService.SelectPhotoFromLibrary(size);
                if (picked != null)
                {
                    mMessageboxService.ShowToast("Selected", 1500);
                    FileName = picked.FileName ?? DateTime.Now.ToString("dd-MM-yyyy-HH-mm-ss") + ".jpg";
                    CurrentAttachment = picked;
                }
            }
            // Same as the direct camera path: the raw image is wrapped in a new AttachmentInfo
            // with a JPEG content type and a timestamp name.
            async void OnCameraActionAsync()
            {
                var picked = await mImageService.TakePicture(size);
                if (picked != null)
                {
                    FileName = DateTime.Now.ToString("dd-MM-yyyy-HH-mm-ss") + ".jpg";
                    CurrentAttachment = new AttachmentInfo()
                    {
                        File = picked,
                        FileName = FileName,
                        ContentType = "image/jpeg"
                    };
                }
            }
        }

        private MvxCommand mCloseAttachmentPopupClickCommand;

        public MvxCommand CloseAttachmentPopupClickCommand
        {
            get { return mCloseAttachmentPopupClickCommand ?? (mCloseAttachmentPopupClickCommand = new MvxCommand(CloseAttachmentPopupClick)); }
        }

        /// <summary>
        /// Only hides the popup. The picked file, name and description stay until
        /// UploadAttachmentClick resets them.
        /// </summary>
        private void CloseAttachmentPopupClick()
        {
            if (View != null)
            {
                View.HideUploadPopup();
            }
        }

        private MvxCommand mDoneClickCommand;

        public MvxCommand DoneClickCommand
        {
            get { return mDoneClickCommand ?? (mDoneClickCommand = new MvxCommand(DoneClick)); }
        }

        /// <summary>
        /// Checks run in this order: a claim exists, connectivity, a file is picked, a type is
        /// selected. The upload is then sent as one request with the file inlined as base64.
        /// </summary>
        private async void DoneClick()
        {
            if (Claim == null)
            {
                return;
            }
            if (!CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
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
            var isShowing = mProgressService.ShowProgress();
            if (!isShowing)
            {
                return;
            }
            try
            {
                var waterMark = await WatermarkHelper.GetWaterMark();
                // The description and watermark are joined with " # " and only outer whitespace is
                // trimmed. With an empty description the note starts with "#".
                var fileNote = $"{FileDescription} # {waterMark}".Trim();
                // The byte count of the raw file is sent, not the length of the base64 text, which
                // is about four thirds larger: 3000 bytes become 4000 characters.
                var length = CurrentAttachment.File.Length;
                var base64String = Convert.ToBase64String(CurrentAttachment.File);
                var res = await mApiService.AddAttachment("OClaim",
                    Claim.ObjectID, SelectedAttachmentType.ObjectID, FileName, fileNote,
                    CurrentAttachment.ContentType, length, base64String);
                if (res != null)
                {
                    View?.HideUploadPopup();
                    // refreshList true reloads only the attachment list, so the user's attachment
                    // type selection stays.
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

        private MvxCommand<string> mAttachmentTypeItemClickCommand;

        public MvxCommand<string> AttachmentTypeItemClickCommand
        {
            get { return mAttachmentTypeItemClickCommand ?? (mAttachmentTypeItemClickCommand = new MvxCommand<string>(AttachmentTypeItemClick)); }
        }

        private bool isFirstAttachmentTypeLoading;

        /// <summary>
        /// Ignores the first event on iOS, then maps the chosen name back to its AttachmentType by
        /// index. "--" clears the selection.
        /// </summary>
        private void AttachmentTypeItemClick(string typeName)
        {
            if (isFirstAttachmentTypeLoading && mPlatformService.OS == MvxPlatformEnum.iOS)
            {
                isFirstAttachmentTypeLoading = false;
                return;
            }
            if (typeName.Equals("--"))
            {
                SelectedAttachmentType = null;
                return;
            }
            // Relies on AttachmentTypeNames and AttachmentTypes being built together in
            // GetAttachments with the same order. typeName must be non-null and present in the
            // list, since IndexOf returns -1 otherwise.
            var index = AttachmentTypeNames.IndexOf(typeName);
            SelectedAttachmentType = AttachmentTypes[index];

            // A new type discards any picked file and recomputes whether the camera opens
            // directly.
            FileName = "";
            CurrentAttachment = null;
            HasCameraBtn = SelectedAttachmentType.ObjectNumber.Contains("takephoto");
        }

        private MvxCommand<string> mResolutionItemClickCommand;

        public MvxCommand<string> ResolutionItemClickCommand
        {
            get { return mResolutionItemClickCommand ?? (mResolutionItemClickCommand = new MvxCommand<string>(ResolutionItemClick)); }
        }

        /// <summary>
        /// A new resolution discards any picked file, so the next pick uses the new size.
        /// </summary>
        private void ResolutionItemClick(string typeName)
        {
            SelectedResolution = typeName;
            CurrentAttachment = null;
            FileName = string.Empty;
        }

        private MvxCommand mSendClickCommand;

        public MvxCommand SendClickCommand
        {
            get { return mSendClickCommand ?? (mSendClickCommand = new MvxCommand(SendClickAsync)); }
        }

        /// <summary>
        /// Requires a saved claim and non-empty text. The comment is checked before connectivity,
        /// so an empty comment is reported even when offline.
        /// </summary>
        private async void SendClickAsync()
        {
            if (Claim == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(Comment))
            {
                mMessageboxService.ShowToast("Please leave your comment first", 1500);
                return;
            }
            if (!CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }
            mPlatformService.ShowNetworkIndicator();
            var isShowing = mProgressService.ShowProgress();
            if (!isShowing)
            {
                return;
            }
            try
            {
                var comment = await mApiService.SendComment(Claim.ObjectID, Comment, "OClaim");
                if (comment != null)
                {
                    Comment = string.Empty;
                    // The comment returned by the server goes to the top of the list without
                    // reloading, and Comment is cleared first so the input empties.
                    Comments.Insert(0, new CommentItemViewModel(this, comment));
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
        /// Returns true only when the server returns a non-null result. Going offline, progress
        /// failing to show, a null result or session expiry all give false. ClaimItems is left for
        /// the caller to update.
        /// </summary>
        public async Task<bool> DeleteClaimItem(string id)
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return false;
            }
            mPlatformService.ShowNetworkIndicator();
            var isShowing = mProgressService.ShowProgress();
            if (!isShowing)
            {
                return false;
            }
            try
            {
                var deleteRes = await mApiService.DeleteClaimItem(Claim.ObjectID, id);
                if (deleteRes != null)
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
                // This method hides progress in finally, so hiding also happens on the early
                // return true path.
                mPlatformService.HideNetworkIndicator();
                mProgressService.HideProgress();
            }
            return false;
        }

        /// <summary>
        /// hasProgress false lets a caller that already shows progress reuse it. refreshList false
        /// also reloads the attachment types and selects the first one; true keeps types and
        /// selection and reloads only the list.
        /// </summary>
        public async Task GetAttachments(bool hasProgress = true, bool refreshList = false)
        {
            if (Claim == null)
            {
                return;
            }
            if (!CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }
            if (hasProgress)
            {
                mPlatformService.ShowNetworkIndicator();
                var isShowing = mProgressService.ShowProgress();
                if (!isShowing)
                {
                    return;
                }
            }
            try
            {
                if (!refreshList)
                {
                    // The bound lists are emptied and the selection is cleared first. If the type
                    // fetch returns nothing, they stay empty and no type is selected.
                    AttachmentTypes.Clear();
                    AttachmentTypeNames.Clear();
                    SelectedAttachmentType = null;
                    var attachmentTypes = await mApiService.GetAttachmentTypes();
                    if (attachmentTypes != null && attachmentTypes.List != null && attachmentTypes.List.Count > 0)
                    {
                        AttachmentTypes = attachmentTypes.List;
                        AttachmentTypeNames = attachmentTypes.List.Select(item => item.ObjectName).ToList();
                        // Selecting the first type also decides the camera behaviour, just as a
                        // manual choice in AttachmentTypeItemClick does.
                        SelectedAttachmentType = AttachmentTypes[0];
                        HasCameraBtn = SelectedAttachmentType.ObjectNumber.Contains("takephoto");
                    }
                }
                // The list is cleared before the fetch, so a failed fetch leaves it empty with a
                // total of "0".
                Attachments.Clear();
                var attachs = await mApiService.GetAttachments("OClaim", Claim.ObjectID);
                if (attachs != null && attachs.List != null && attachs.List.Count > 0)
                {
                    Attachments.AddRange(
                        attachs.List.Select(item => new AttachmentItemViewModel(this, item)));
                    ItemsTotal = $"{Attachments.Count}";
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
        /// Loads comments, then attachment types and attachments, all under one progress dialog.
        /// The comment list is rebuilt from scratch each time.
        /// </summary>
        public async void GetDataAsync()
        {
            if (Claim == null)
            {
                return;
            }
            if (!CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }
            mPlatformService.ShowNetworkIndicator();
            var isShowing = mProgressService.ShowProgress();
            if (!isShowing)
            {
                return;
            }
            try
            {
                Comments.Clear();
                var comments = await mApiService.GetComments(Claim.ObjectID, "OClaim");
                if (comments != null && comments.List != null)
                {
                    Comments.AddRange(comments.List.Select(item => new CommentItemViewModel(this, item)));
                }
                await GetAttachments(false, false);
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }
            mPlatformService.HideNetworkIndicator();
            mProgressService.HideProgress();
        }

        /// <summary>
        /// Sends a workflow action code for the current claim. On success it shows "Submitted!" for
        /// every action, publishes a refresh, replaces Claim and rebuilds the UI. Comments and
        /// attachments are not reloaded.
        /// </summary>
        private async Task SubmitActionAsync(string action, bool hasProgress = true)
        {
            // A missing claim or an empty action code ends the method without any message.
            if (Claim == null || string.IsNullOrEmpty(action))
            {
                return;
            }
            if (!CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }
            if (hasProgress)
            {
                mPlatformService.ShowNetworkIndicator();
                var isShowing = mProgressService.ShowProgress();
                if (!isShowing)
                {
                    return;
                }
            }
            try
            {
                var claim = await mApiService.SubmitClaimtAction(Claim.ObjectID, action);
                if (claim != null)
                {
                    mMessageboxService.ShowToast("Submitted!", 1500);
                    Mvx.Resolve<IMvxMessenger>()
                        .Publish(new UpdateDataMessage<BriefClaim>(this, UpdateType.Refresh, claim, null)
                        {
                            HasProgress = false
                        });
                    ClaimMode = ClaimMode.View;
                    Claim = claim;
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

        /// <summary>
        /// Needs a non-null Claim. All action flags are reset first, so the buttons reflect only
        /// the actions offered in the claim's current state.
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
            var isDraftMode = false;
            HasTabs = true;
            DetailsTabSelected = true;
            DateOfClaims = Claim.DateOfClaims;
            HasDelete = Claim.IsDeletable ?? false;
            // For example, activity code "Draft" with actions SubmitForApproval and Cancel turns
            // on HasSubmit and HasCancel and makes the claim editable. Any other code offering
            // only Approve, Reject and Query leaves it read-only with those three buttons. Unknown
            // codes are ignored.
            if (Claim.CurrentActivity != null && Claim.CurrentActivity.WorkflowActions != null)
            {
                // Draft mode is detected only when WorkflowActions is non-null; otherwise it stays
                // false.
                isDraftMode = Claim.CurrentActivity.CurrentActivityCode == "Draft";
                foreach (var action in Claim.CurrentActivity.WorkflowActions)
                {
                    switch (action.ActionCode)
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
            // Editing, adding items and saving all follow the same rule: draft state or submit
            // allowed.
            IsEditable = isDraftMode || HasSubmit;
            HasAddClaimBtn = IsEditable;
            HasSave = IsEditable;
            ClaimNumber = Claim.ObjectNumber;
            // Each half falls back to "--" on its own, so a known user with no date reads "name on
            // --".
            CreatedByText = $"{Claim.CreatedUser ?? "--"} on {(Claim.CreatedDateTime.HasValue ? DateHelper.ToDateTimeString(Claim.CreatedDateTime) : "--")}";
            ModifiedByText = $"{Claim.ModifiedUser ?? "--"} on {(Claim.ModifiedDateTime.HasValue ? DateHelper.ToDateTimeString(Claim.ModifiedDateTime) : "--")}";
            AssignedUsers = Claim.AssignedUsersString;
            // Prefers the nested activity name and falls back to the claim-level name, then to
            // "--".
            if (Claim.CurrentActivity != null)
            {
                CurrentStatus = Claim.CurrentActivity.CurrentActivityName ?? "--";
            }
            else
            {
                CurrentStatus = Claim.CurrentActivityName ?? "--";
            }
            if (Claim.Technician != null)
            {
                EmployeeFullName = Claim.Technician.TechnicianName ?? "--";
            }
            else
            {
                EmployeeFullName = "--";
            }
            // Rows are rebuilt from DailyClaimItems, so any local rows not on the claim are
            // dropped. Each row gets the editability computed above.
            ClaimItems.Clear();
            if (Claim.DailyClaimItems != null)
            {
                IEnumerable<ChildClaimItemViewModel> childClaimItemViewModels = Claim.DailyClaimItems.Select(item =>
                    new ChildClaimItemViewModel(this, item, IsEditable));
                ClaimItems.AddRange(childClaimItemViewModels);
            }
        }

        /// <summary>
        /// Unsubscribes first so that calling this again does not add a second subscription.
        /// SubscribeOnMainThread lets the handler change bound collections on the UI thread.
        /// </summary>
        public void RegisterMessengers()
        {
            UnRegisterMessengers();
            subscriptionToken = Mvx.Resolve<IMvxMessenger>()
                .SubscribeOnMainThread<ClaimItemMessage>(HandleAppStateAction);
        }

        /// <summary>
        /// Add appends an editable row. Replace finds the old row through IndexOf on the ClaimItem
        /// values, removes it and appends the new one at the end. Rows [A,B,C] with A replaced
        /// become [B,C,A'], and a missing old item just appends.
        /// </summary>
        private async void HandleAppStateAction(ClaimItemMessage obj)
        {
            switch (obj.Type)
            {
                case ClaimItemType.Add:
                    // Rows that arrive by message are always editable, whatever the current
                    // IsEditable is.
                    ClaimItems.Add(new ChildClaimItemViewModel(this, obj.Item, true));
                    break;
                case ClaimItemType.Replace:
                    var index = ClaimItems.Select(item => item.ClaimItem).ToList().IndexOf(obj.OldItem);
                    if(index >= 0)
                    {
                        ClaimItems.RemoveAt(index);
                    }
                    ClaimItems.Add(new ChildClaimItemViewModel(this, obj.Item, true));
                    break;
            }
        }

        /// <summary>
        /// Clearing the token makes a second call do nothing, which RegisterMessengers relies on
        /// when it calls this first.
        /// </summary>
        public void UnRegisterMessengers()
        {
            if (subscriptionToken != null)
            {
                Mvx.Resolve<IMvxMessenger>().Unsubscribe<ClaimItemMessage>(subscriptionToken);
                subscriptionToken = null;
            }
        }
    }
}

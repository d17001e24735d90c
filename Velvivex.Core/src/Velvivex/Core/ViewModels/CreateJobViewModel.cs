/*
 * Runs one job screen for both creating and editing a job. Prepare takes the job, where null means
 * a new one, and Initialize builds eleven child view models that all point back here through
 * ParentVm. LoadData then fetches the route list and the equipment for the chosen route. The Has*
 * flags record which tab is showing: each tab click clears them all through SelectNoTab, sets its
 * own flag, asks the View to switch and tells the matching child to load. Workflow buttons go
 * through SubmitActionAsync, which posts the action code, swaps in the job the server returns,
 * broadcasts it over the messenger and rebuilds tab and button state in RefreshUisByJob.
 */
using MvvmCross;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Commands;
using Velvivex.Core.Models;
using MvvmCross.ViewModels;
using Velvivex.Core.Helpers;
using Velvivex.Core.Exceptions;
using MvvmCross.Navigation;
using Velvivex.Core.Services;
using Velvivex.Core.Messengers;
using MvvmCross.Plugin.Messenger;

namespace Velvivex.Core.ViewModels
{
    /// <summary>
    /// Receives a Job as its navigation parameter through BaseViewModel&lt;Job&gt;. The m-prefixed
    /// services used below but not declared here (navigation, message box, progress, platform, API)
    /// come from the base class, which gets them through the constructor.
    /// </summary>
    public class CreateJobViewModel : BaseViewModel<Job>
    {
        /// <summary>
        /// Written only by RefreshButtons and read nowhere in this class. It becomes true when
        /// RefreshButtons adds or removes a workflow action outside the first load. It is reset to
        /// false whenever the job is missing or its current activity is not Draft, Queried or
        /// Query.
        /// </summary>
        public bool mNeedUpdateJob = false;
        ICacheService mCacheService;
        JobDetailsViewModel mDetailsVm;
        ResolutionViewModel mResolutionVm;
        TechniciansViewModel mTechniciansVm;
        WorkAssignmentHistoryViewModel mWorkAssignmentHistoryVm;
        TechnicianTrackingHistoryViewModel mTechnicianTrackingHistoryVm;
        ChecklistViewModel mChecklistVm;
        ChecklistForSafetyViewModel mChecklistForSafetyVm;
        SignatureViewModel mSignatureVm;
        CommentViewModel mCommentVm;
        AttachmentViewModel mAttachmentVm;
        EquipmentMaintenanceHistoryViewModel mEquipmentMaintenanceHistoryVm;
        /// <summary>
        /// The "--" placeholders show until RefreshUisByJob fills in the creator, modifier and
        /// assignees from a saved job.
        /// </summary>
        string mCreatedByText = "--";
        string mModifiedByText = "--";
        string mAssignedUsers = "--";
        Job mJob;
        /// <summary>
        /// True only when Prepare received a null job. RefreshUisByJob sets it to false once the
        /// server returns a saved job, and from then on the route and equipment lookups try to
        /// match the job's own values.
        /// </summary>
        bool mIsNew;
        string mCurrentStatus;
        string mTMSCode;
        string mERPPriority;
        /// <summary>
        /// Routes and RoutesText are kept in step by the Routes setter. RoutesText holds only the
        /// display names shown in the route dropdown, and RouteItemClick maps a chosen name back to
        /// a Route.
        /// </summary>
        List<Route> mRoutes = new List<Route>();
        MvxObservableCollection<string> mRoutesText = new MvxObservableCollection<string>();
        /// <summary>
        /// Equipments is the full list for the selected route. SearchedEquipments is the subset
        /// that matches the current EquipmentHint text.
        /// </summary>
        List<Equipment> mEquipments = new List<Equipment>();
        List<Equipment> mSearchedEquipments = new List<Equipment>();
        /// <summary>
        /// Hidden while the attachment tab is showing and shown again by every other tab click
        /// except equipment maintenance history, which leaves it as it is.
        /// </summary>
        bool mHasCameraIcon = true;
        /// <summary>
        /// After RefreshUisByJob this field refers to the same list object as
        /// Job.CurrentActivity.WorkflowActions. The Remove and Add calls in RefreshButtons
        /// therefore change the job's own action list as well.
        /// </summary>
        List<WorkflowAction> mWorkflowActions;
        /// <summary>
        /// Each of these button flags starts false. RefreshUisByJob resets them and then sets them
        /// from the job's current workflow actions, except HasDraft, which is true only for a new
        /// job.
        /// </summary>
        bool mIsFinalEnd = false;
        bool mHasDraft = false;
        bool mHasSave = false;
        bool mHasCancel = false;
        bool mHasClose = false;
        bool mHasAssignment = false;
        bool mHasExecution = false;
        bool mHasManagerApproval = false;
        bool mHasClosure = false;
        bool mHasApprove = false;
        bool mHasReject = false;
        bool mHasDelete = false;
        Route mSelectedRoute;
        string mEquipmentHint;
        Equipment mDropdownSelectedEquipment;
        Equipment mSelectedEquipment;
        AppLocation mSelectedLocation;
        string mLocationText;
        string mEquipmentPathText;
        string mERPTicketID;
        string mSiteBlockUnit;
        string mERPStatus;
        /// <summary>
        /// Tab index for PageCurrent: 0 Details, 1 Resolution, 2 Technicians, 3 Work Assignment
        /// History, 4 Technician Tracking History, 5 Checklist, 6 Checklist For Safety, 7
        /// Signature, 8 Comment, 9 Attachment, 10 Equipment Maintenance History.
        /// </summary>
        int mPageCurrent = 0;
        /// <summary>
        /// The tab showing flags. Details starts as the shown tab. Every tab click clears all of
        /// them through SelectNoTab before setting its own, so after any click only one is true.
        /// SaveClick and the reload chains after a submit pick a child by testing them in order.
        /// </summary>
        bool mHasDetails = true;
        bool mHasResolution = false;
        bool mHasTechnicians = false;
        bool mHasWorkAssignmentHistory = false;
        bool mHasTechnicianTrackingHistory = false;
        bool mHasChecklist = false;
        bool mHasChecklistForSafety = false;
        bool mHasSignature = false;
        bool mHasComment = false;
        bool mHasAttachment = false;
        bool mHasEquipmentMaintenanceHistory = false;
        /// <summary>
        /// The tab enabled flags. A new job keeps all of these false, so only Details can open.
        /// RefreshUisByJob sets every one of them to true once the job exists on the server.
        /// </summary>
        bool mResolutionTabEnabled = false;
        bool mTechniciansTabEnabled = false;
        bool mHistoryTabEnabled = false;
        bool mTechnicianTrackingHistoryTabEnabled = false;
        bool mChecklistTabEnabled = false;
        bool mChecklistForSafetyTabEnabled = false;
        bool mSignatureTabEnabled = false;
        bool mCommentTabEnabled = false;
        bool mAttachmentsTabEnabled = false;
        bool mEquipmentMaintenanceHistoryEnabled = false;
        MvxCommand mShowTabAllsMenuClickCommand;
        MvxCommand mHideTabAllsMenuClickCommand;
        MvxCommand mCameraClickCommand;
        MvxCommand<string> mWorkflowActionButtonClickCommand;
        MvxCommand mDraftClickCommand;
        MvxCommand mSaveClickCommand;
        MvxCommand mCancelClickCommand;
        MvxCommand mCloseClickCommand;
        MvxCommand mAssignmentClickCommand;
        MvxCommand mExecutionClickCommand;
        MvxCommand mManagerApprovalClickCommand;
        MvxCommand mClosureClickCommand;
        MvxCommand mApproveClickCommand;
        MvxCommand mRejectClickCommand;
        MvxCommand mDeleteClickCommand;
        MvxCommand mTabDetailsClickCommand;
        MvxCommand mTabResolutionClickCommand;
        MvxCommand mTabTechniciansClickCommand;
        MvxCommand mTabWorkAssignmentHistoryClickCommand;
        MvxCommand mTabTechnicianTrackingHistoryClickCommand;
        MvxCommand mTabChecklistClickCommand;
        MvxCommand mTabChecklistForSafetyClickCommand;
        MvxCommand mTabSignatureClickCommand;
        MvxCommand mTabCommentClickCommand;
        MvxCommand mTabAttachmentClickCommand;
        MvxCommand mTabEquipmentMaintenanceHistoryClickCommand;
        MvxCommand<string> mRouteItemClickCommand;

        /// <summary>
        /// The six services are passed on to the base constructor.
        /// </summary>
        public CreateJobViewModel(IMvxNavigationService navigationService, IMessageboxService messageboxService, IPlatformService platformService,
            IProgressService progressService, IApiService apiService, ICacheService cacheService) : base(navigationService, messageboxService, progressService, platformService, apiService, cacheService)
        {
            // mCacheService is filled from the MvvmCross IoC container rather than from the
            // cacheService parameter. It is not read anywhere else in this class.
            this.mCacheService = Mvx.IoCProvider.Resolve<ICacheService>();
        }

        /// <summary>
        /// Set from the platform view. The tab methods and LoadData skip their UI work while it is
        /// null. ShowTabAllsMenuClick and HideTabAllsMenuClick call it directly, so it must be set
        /// before those commands run.
        /// </summary>
        public ICreateJobView View { get; set; }

        /// <summary>
        /// Each child view model property below is assigned once in InitChildVMs and raises
        /// PropertyChanged under its own name so bindings can pick up the new instance.
        /// </summary>
        public JobDetailsViewModel DetailsVm
        {
            get { return mDetailsVm; }
            set
            {
                mDetailsVm = value;
                RaisePropertyChanged("DetailsVm");
            }
        }
        public ResolutionViewModel ResolutionVm
        {
            get { return mResolutionVm; }
            set
            {
                mResolutionVm = value;
                RaisePropertyChanged("ResolutionVm");
            }
        }
        public TechniciansViewModel TechniciansVm
        {
            get { return mTechniciansVm; }
            set
            {
                mTechniciansVm = value;
                RaisePropertyChanged("TechniciansVm");
            }
        }
        public WorkAssignmentHistoryViewModel WorkAssignmentHistoryVm
        {
            get { return mWorkAssignmentHistoryVm; }
            set
            {
                mWorkAssignmentHistoryVm = value;
                RaisePropertyChanged("WorkAssignmentHistoryVm");
            }
        }
        public TechnicianTrackingHistoryViewModel TechnicianTrackingHistoryVm
        {
            get { return mTechnicianTrackingHistoryVm; }
            set
            {
                mTechnicianTrackingHistoryVm = value;
                RaisePropertyChanged("TechnicianTrackingHistoryVm");
            }
        }
        public ChecklistViewModel ChecklistVm
        {
            get { return mChecklistVm; }
            set
            {
                mChecklistVm = value;
                RaisePropertyChanged("ChecklistVm");
            }
        }
        public ChecklistForSafetyViewModel ChecklistForSafetyVm
        {
            get { return mChecklistForSafetyVm; }
            set
            {
                mChecklistForSafetyVm = value;
                RaisePropertyChanged("ChecklistForSafetyVm");
            }
        }
        public SignatureViewModel SignatureVm
        {
            get { return mSignatureVm; }
            set
            {
                mSignatureVm = value;
                RaisePropertyChanged("SignatureVm");
            }
        }
        public CommentViewModel CommentVm
        {
            get { return mCommentVm; }
            set
            {
                mCommentVm = value;
                RaisePropertyChanged("CommentVm");
            }
        }
        public AttachmentViewModel AttachmentVm
        {
            get { return mAttachmentVm; }
            set
            {
                mAttachmentVm = value;
                RaisePropertyChanged("AttachmentVm");
            }
        }
        public EquipmentMaintenanceHistoryViewModel EquipmentMaintenanceHistoryVm
        {
            get { return mEquipmentMaintenanceHistoryVm; }
            set
            {
                mEquipmentMaintenanceHistoryVm = value;
                RaisePropertyChanged("EquipmentMaintenanceHistoryVm");
            }
        }
        /// <summary>
        /// Replaced by the server's copy after each successful workflow action and after
        /// RefreshJob. Setting it does not update any derived text or flags, so the code that
        /// replaces it calls RefreshUisByJob afterwards.
        /// </summary>
        public Job Job
        {
            get { return mJob; }
            set
            {
                mJob = value;
                RaisePropertyChanged("Job");
            }
        }
        public bool IsNew
        {
            get { return mIsNew; }
            set
            {
                mIsNew = value;
                RaisePropertyChanged("IsNew");
            }
        }
        public string CreatedByText
        {
            get { return mCreatedByText; }
            set
            {
                mCreatedByText = value;
                RaisePropertyChanged("CreatedByText");
            }
        }
        public string ModifiedByText
        {
            get { return mModifiedByText; }
            set
            {
                mModifiedByText = value;
                RaisePropertyChanged("ModifiedByText");
            }
        }
        public string AssignedUsers
        {
            get { return mAssignedUsers; }
            set
            {
                mAssignedUsers = value;
                RaisePropertyChanged("AssignedUsers");
            }
        }
        public string CurrentStatus
        {
            get { return mCurrentStatus; }
            set
            {
                mCurrentStatus = value;
                RaisePropertyChanged("CurrentStatus");
            }
        }
        public string TMSCode
        {
            get { return mTMSCode; }
            set
            {
                mTMSCode = value;
                RaisePropertyChanged("TMSCode");
            }
        }
        public string ERPPriority
        {
            get { return mERPPriority; }
            set
            {
                mERPPriority = value;
                RaisePropertyChanged("ERPPriority");
            }
        }
        /// <summary>
        /// Bound to the camera button's visibility. CameraClick also checks HasAttachment, so the
        /// shortcut does nothing while the attachment tab is already showing.
        /// </summary>
        public bool HasCameraIcon
        {
            get { return mHasCameraIcon; }
            set
            {
                mHasCameraIcon = value;
                RaisePropertyChanged("HasCameraIcon");
            }
        }
        /// <summary>
        /// The setter raises a change only when a new list is assigned. RefreshButtons edits the
        /// list in place and raises the change itself after each edit.
        /// </summary>
        public List<WorkflowAction> WorkflowActions
        {
            get { return mWorkflowActions; }
            set
            {
                mWorkflowActions = value;
                RaisePropertyChanged("WorkflowActions");
            }
        }
        public bool IsFinalEnd
        {
            get { return mIsFinalEnd; }
            set
            {
                mIsFinalEnd = value;
                RaisePropertyChanged("IsFinalEnd");
            }
        }
        public bool HasDraft
        {
            get { return mHasDraft; }
            set
            {
                mHasDraft = value;
                RaisePropertyChanged("HasDraft");
            }
        }
        public bool HasSave
        {
            get { return mHasSave; }
            set
            {
                mHasSave = value;
                RaisePropertyChanged("HasSave");
            }
        }
        public bool HasCancel
        {
            get { return mHasCancel; }
            set
            {
                mHasCancel = value;
                RaisePropertyChanged("HasCancel");
            }
        }
        public bool HasClose
        {
            get { return mHasClose; }
            set
            {
                mHasClose = value;
                RaisePropertyChanged("HasClose");
            }
        }
        public bool HasAssignment
        {
            get { return mHasAssignment; }
            set
            {
                mHasAssignment = value;
                RaisePropertyChanged("HasAssignment");
            }
        }
        public bool HasExecution
        {
            get { return mHasExecution; }
            set
            {
                mHasExecution = value;
                RaisePropertyChanged("HasExecution");
            }
        }
        public bool HasManagerApproval
        {
            get { return mHasManagerApproval; }
            set
            {
                mHasManagerApproval = value;
                RaisePropertyChanged("HasManagerApproval");
            }
        }
        public bool HasClosure
        {
            get { return mHasClosure; }
            set
            {
                mHasClosure = value;
                RaisePropertyChanged("HasClosure");
            }
        }
        public bool HasApprove
        {
            get { return mHasApprove; }
            set
            {
                mHasApprove = value;
                RaisePropertyChanged("HasApprove");
            }
        }
        public bool HasReject
        {
            get { return mHasReject; }
            set
            {
                mHasReject = value;
                RaisePropertyChanged("HasReject");
            }
        }
        public bool HasDelete
        {
            get { return mHasDelete; }
            set
            {
                mHasDelete = value;
                RaisePropertyChanged("HasDelete");
            }
        }
        /// <summary>
        /// Setting Routes also rebuilds RoutesText from the new list, so callers set Routes only
        /// after the list is complete, including any inserted placeholder or added job route.
        /// </summary>
        public List<Route> Routes
        {
            get { return mRoutes; }
            set
            {
                mRoutes = value;
                RaisePropertyChanged("Routes");
                // Empties the existing collection in place, so RoutesText keeps the same
                // MvxObservableCollection instance rather than getting a new one.
                RoutesText.Clear();
                // Routes with a null or empty ObjectName are left out of RoutesText.
                // RouteItemClick maps a name back to Routes by searching Routes for that name, so
                // the left-out routes do not shift the lookup. The "--" placeholder at
                // index 0 keeps both lists starting at the same slot.
                RoutesText.AddRange(mRoutes.Where(item => !String.IsNullOrEmpty(item.ObjectName)).Select(item => item.ObjectName));
                RaisePropertyChanged(() => RoutesText);
            }
        }

        public MvxObservableCollection<string> RoutesText
        {
            get { return mRoutesText; }
            set
            {
                mRoutesText = value;
                RaisePropertyChanged("RoutesText");
            }
        }
        /// <summary>
        /// Setting this does not load equipment. LoadData and RouteItemClick call
        /// GetEquipmentsByRoute themselves after setting it.
        /// </summary>
        public Route SelectedRoute
        {
            get { return mSelectedRoute; }
            set
            {
                mSelectedRoute = value;
                RaisePropertyChanged("SelectedRoute");
            }
        }
        public List<Equipment> Equipments
        {
            get { return mEquipments; }
            set
            {
                mEquipments = value;
                RaisePropertyChanged("Equipments");
            }
        }
        public List<Equipment> SearchedEquipments
        {
            get { return mSearchedEquipments; }
            set
            {
                mSearchedEquipments = value;
                RaisePropertyChanged("SearchedEquipments");
            }
        }
        /// <summary>
        /// Typing filters the equipment list by a trimmed, lower-cased substring match on either
        /// ERPSiteBlockUnit or ObjectName; null fields count as empty strings. For example, " Pump
        /// " becomes "pump" and matches an item named "Main PUMP 2". A null or empty hint copies
        /// every item of Equipments into a new list.
        /// </summary>
        public string EquipmentHint
        {
            get { return mEquipmentHint; }
            set
            {
                mEquipmentHint = value;
                if (!String.IsNullOrEmpty(mEquipmentHint))
                {
                    var searchText = mEquipmentHint.Trim().ToLower();
                    var found = Equipments.Where(item => (item.ERPSiteBlockUnit ?? "").ToLower().Contains(searchText) || (item.ObjectName ?? "").ToLower().Contains(searchText));
                    SearchedEquipments = found.ToList();
                }
                else
                    SearchedEquipments = new List<Equipment>(Equipments);
            }
        }
        /// <summary>
        /// The equipment picked in the dropdown. It sets SelectedEquipment first, so the
        /// SelectedLocation line below reads the new value, and it flags DetailsVm to refresh its
        /// checklist. DetailsVm only exists after InitChildVMs has run, so setting this any earlier
        /// would fail.
        /// </summary>
        public Equipment DropdownSelectedEquipment
        {
            get { return mDropdownSelectedEquipment; }
            set
            {
                mDropdownSelectedEquipment = value;
                SelectedEquipment = value;
                DetailsVm.mNeedRefreshChecklist = true;
                SelectedLocation = SelectedEquipment != null ? SelectedEquipment.Location : null;
                RaisePropertyChanged("DropdownSelectedEquipment");
            }
        }
        /// <summary>
        /// Sets the three display texts from the equipment. A null equipment makes all three "--".
        /// SiteBlockUnit also falls back to "--" when ERPSiteBlockUnit is null, while
        /// EquipmentPathText and LocationText take FullPath and LocationAddress as they are, null
        /// included.
        /// </summary>
        public Equipment SelectedEquipment
        {
            get { return mSelectedEquipment; }
            set
            {
                mSelectedEquipment = value;
                EquipmentPathText = value != null ? value.FullPath : "--";
                SiteBlockUnit = value != null ? (value.ERPSiteBlockUnit ?? "--") : "--";
                LocationText = value != null ? value.LocationAddress : "--";
                RaisePropertyChanged("SelectedEquipment");
            }
        }
        public AppLocation SelectedLocation
        {
            get { return mSelectedLocation; }
            set
            {
                mSelectedLocation = value;
                RaisePropertyChanged("SelectedLocation");
            }
        }
        public string LocationText
        {
            get { return mLocationText; }
            set
            {
                mLocationText = value;
                RaisePropertyChanged("LocationText");
            }
        }
        public string EquipmentPathText
        {
            get { return mEquipmentPathText; }
            set
            {
                mEquipmentPathText = value;
                RaisePropertyChanged("EquipmentPathText");
            }
        }
        public string ERPTicketID
        {
            get { return mERPTicketID; }
            set
            {
                mERPTicketID = value;
                RaisePropertyChanged("ERPTicketID");
            }
        }
        public string SiteBlockUnit
        {
            get { return mSiteBlockUnit; }
            set
            {
                mSiteBlockUnit = value;
                RaisePropertyChanged("SiteBlockUnit");
            }
        }
        public string ERPStatus
        {
            get { return mERPStatus; }
            set
            {
                mERPStatus = value;
                RaisePropertyChanged("ERPStatus");
            }
        }
        /// <summary>
        /// Used once by RouteItemClick on Android to ignore the first selection callback, as its
        /// inline comment explains.
        /// </summary>
        bool isFirstRouteLoading = true;
        /// <summary>
        /// Opens the tab for the given index through the same click methods the tab commands use.
        /// For example, 5 opens the checklist. Any value outside 0 to 10, such as -1 or 11, opens
        /// the attachment tab. The index is stored even when the target tab is disabled or already
        /// showing and the click method returns early.
        /// </summary>
        public int PageCurrent
        {
            get { return mPageCurrent; }
            set
            {
                mPageCurrent = value;
                switch (mPageCurrent)
                {
                    case 0:
                        TabDetailsClick();
                        break;
                    case 1:
                        TabResolutionClick();
                        break;
                    case 2:
                        TabTechniciansClick();
                        break;
                    case 3:
                        TabWorkAssignmentHistoryClick();
                        break;
                    case 4:
                        TabTechnicianTrackingHistoryClick();
                        break;
                    case 5:
                        TabChecklistClick();
                        break;
                    case (6):
                        TabChecklistForSafetyClick();
                        break;
                    case (7):
                        TabSignaturetClick();
                        break;
                    case (8):
                        TabCommentClick();
                        break;
                    case (9):
                        TabAttachmentClick();
                        break;
                    case (10):
                        TabEquipmentMaintenanceHistoryClick();
                        break;
                    default:
                        TabAttachmentClick();
                        break;
                }
                RaisePropertyChanged("PageCurrent");
            }
        }
        public bool HasDetails
        {
            get { return mHasDetails; }
            set
            {
                mHasDetails = value;
                RaisePropertyChanged("HasDetails");
            }
        }
        public bool HasResolution
        {
            get { return mHasResolution; }
            set
            {
                mHasResolution = value;
                RaisePropertyChanged("HasResolution");
            }
        }
        public bool HasTechnicians
        {
            get { return mHasTechnicians; }
            set
            {
                mHasTechnicians = value;
                RaisePropertyChanged("HasTechnicians");
            }
        }
        public bool HasWorkAssignmentHistory
        {
            get { return mHasWorkAssignmentHistory; }
            set
            {
                mHasWorkAssignmentHistory = value;
                RaisePropertyChanged("HasWorkAssignmentHistory");
            }
        }
        public bool HasTechnicianTrackingHistory
        {
            get { return mHasTechnicianTrackingHistory; }
            set
            {
                mHasTechnicianTrackingHistory = value;
                RaisePropertyChanged("HasTechnicianTrackingHistory");
            }
        }
        public bool HasChecklist
        {
            get { return mHasChecklist; }
            set
            {
                mHasChecklist = value;
                RaisePropertyChanged("HasChecklist");
            }
        }
        public bool HasChecklistForSafety
        {
            get { return mHasChecklistForSafety; }
            set
            {
                mHasChecklistForSafety = value;
                RaisePropertyChanged("HasChecklistForSafety");
            }
        }
        public bool HasSignature
        {
            get { return mHasSignature; }
            set
            {
                mHasSignature = value;
                RaisePropertyChanged("HasSignature");
            }
        }
        public bool HasComment
        {
            get { return mHasComment; }
            set
            {
                mHasComment = value;
                RaisePropertyChanged("HasComment");
            }
        }
        public bool HasAttachment
        {
            get { return mHasAttachment; }
            set
            {
                mHasAttachment = value;
                RaisePropertyChanged("HasAttachment");
            }
        }
        public bool HasEquipmentMaintenanceHistory
        {
            get { return mHasEquipmentMaintenanceHistory; }
            set
            {
                mHasEquipmentMaintenanceHistory = value;
                RaisePropertyChanged("HasEquipmentMaintenanceHistory");
            }
        }
        public bool ResolutionTabEnabled
        {
            get { return mResolutionTabEnabled; }
            set
            {
                mResolutionTabEnabled = value;
                RaisePropertyChanged("ResolutionTabEnabled");
            }
        }
        public bool TechniciansTabEnabled
        {
            get { return mTechniciansTabEnabled; }
            set
            {
                mTechniciansTabEnabled = value;
                RaisePropertyChanged("TechniciansTabEnabled");
            }
        }
        public bool HistoryTabEnabled
        {
            get { return mHistoryTabEnabled; }
            set
            {
                mHistoryTabEnabled = value;
                RaisePropertyChanged("HistoryTabEnabled");
            }
        }
        public bool TechnicianTrackingHistoryTabEnabled
        {
            get { return mTechnicianTrackingHistoryTabEnabled; }
            set
            {
                mTechnicianTrackingHistoryTabEnabled = value;
                RaisePropertyChanged("TechnicianTrackingHistoryTabEnabled");
            }
        }
        public bool ChecklistTabEnabled
        {
            get { return mChecklistTabEnabled; }
            set
            {
                mChecklistTabEnabled = value;
                RaisePropertyChanged("ChecklistTabEnabled");
            }
        }
        public bool ChecklistForSafetyTabEnabled
        {
            get { return mChecklistForSafetyTabEnabled; }
            set
            {
                mChecklistForSafetyTabEnabled = value;
                RaisePropertyChanged("ChecklistForSafetyTabEnabled");
            }
        }
        public bool SignatureTabEnabled
        {
            get { return mSignatureTabEnabled; }
            set
            {
                mSignatureTabEnabled = value;
                RaisePropertyChanged("SignatureTabEnabled");
            }
        }
        public bool CommentTabEnabled
        {
            get { return mCommentTabEnabled; }
            set
            {
                mCommentTabEnabled = value;
                RaisePropertyChanged("CommentTabEnabled");
            }
        }
        public bool AttachmentsTabEnabled
        {
            get { return mAttachmentsTabEnabled; }
            set
            {
                mAttachmentsTabEnabled = value;
                RaisePropertyChanged("AttachmentsTabEnabled");
            }
        }
        public bool EquipmentMaintenanceHistoryEnabled
        {
            get { return mEquipmentMaintenanceHistoryEnabled; }
            set
            {
                mEquipmentMaintenanceHistoryEnabled = value;
                RaisePropertyChanged("EquipmentMaintenanceHistoryEnabled");
            }
        }
        /// <summary>
        /// A null job puts the screen in create mode.
        /// </summary>
        public override void Prepare(Job job)
        {
            Job = job;
            IsNew = job == null;
        }
        /// <summary>
        /// The base initialization runs first. The children must exist before anything below
        /// touches DetailsVm or the other child properties, so InitChildVMs comes next. A new job
        /// gets only the Draft button and the Details tab; an existing job takes its tab and button
        /// state from RefreshUisByJob.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();

            InitChildVMs();
            if (IsNew)
            {
                HasDraft = true;
                ResolutionTabEnabled = false;
                TechniciansTabEnabled = false;
                ChecklistTabEnabled = false;
                ChecklistForSafetyTabEnabled = false;
                HistoryTabEnabled = false;
                TechnicianTrackingHistoryTabEnabled = false;
                CommentTabEnabled = false;
                AttachmentsTabEnabled = false;
                SignatureTabEnabled = false;
                EquipmentMaintenanceHistoryEnabled = false;
                IsFinalEnd = false;
            }
            else
                RefreshUisByJob();
        }
        /// <summary>
        /// Loads the screen's data in steps: it shows the Details tab, loads the details child,
        /// fetches the route list and picks the job's route, and then loads equipment for that
        /// route. It is async void, so callers cannot await it, and progress stays up until the end
        /// of the method.
        /// </summary>
        protected override async void LoadData()
        {
            if (View != null)
                View.GoToTab(TabType.Details);

            mProgressService.ShowProgress();
            mPlatformService.ShowNetworkIndicator();
            // Cleared when the progress is hidden early before the jump to the history tab, so the
            // hide at the end of the method does not run a second time.
            var needCloseProgress = true;
            // The details child loads before the try block, so a SessionExpiredException from this
            // call is not handled by the catch below.
            await mDetailsVm.GetDataAsync(false);
            try
            {
                var rs = await mApiService.GetRouteList(false);
                // Placeholder lists used when the server gives no routes. The route placeholder
                // lets the dropdown show "--" for "no route".
                List<Route> defRoutes = new List<Route>() { new Route() { ObjectName = "--" } };
                List<Equipment> defEquipments = new List<Equipment>() { new Equipment() { ObjectName = "--" } };
                if (rs != null)
                {
                    if (rs.Routes != null && rs.Routes.Count > 0)
                    {
                        // Puts "--" at the top of the server's list so the dropdown offers an
                        // empty choice ahead of the real routes.
                        rs.Routes.Insert(0, new Route() { ObjectName = "--" });
                        if (IsNew)
                        {
                            Routes = rs.Routes;
                            SelectedRoute = null;
                        }
                        else if (Job != null)
                        {
                            if (Job.Route != null)
                            {
                                // Matches the job's route by ObjectID in the server list. For
                                // example, with [--, route id 7, route id 9] and a job route id of
                                // 9, the index is 2 and that server object is selected. If the id
                                // is not in the list, the job's own route is appended so the
                                // dropdown can still show and select it.
                                var index = (from a in rs.Routes select a.ObjectID).ToList().IndexOf(Job.Route.ObjectID);
                                if (index >= 0)
                                {
                                    Routes = rs.Routes;
                                    SelectedRoute = rs.Routes[index];
                                }
                                else
                                {
                                    rs.Routes.Add(Job.Route);
                                    Routes = rs.Routes;
                                    SelectedRoute = Job.Route;
                                }
                            }
                            else
                            {
                                Routes = rs.Routes;
                                SelectedRoute = null;
                            }
                        }

                        // With a selected route, GetEquipmentsByRoute fills the equipment list and
                        // selects the job's equipment. Without one, the equipment list is just the
                        // "--" placeholder.
                        if (SelectedRoute != null)
                            await GetEquipmentsByRoute(SelectedRoute.ObjectID);
                        else
                        {
                            Equipments = defEquipments;
                            SelectedEquipment = null;
                            SelectedLocation = null;
                        }

                    }
                    else
                    {
                        // The server returned an empty or missing route list. An existing job with
                        // a route still shows that route after the "--" placeholder and loads its
                        // equipment; otherwise everything is reset to the placeholders.
                        if (Job != null && Job.Route != null)
                        {
                            defRoutes.Add(Job.Route);
                            Routes = defRoutes;
                            SelectedRoute = Job.Route;
                            await GetEquipmentsByRoute(SelectedRoute.ObjectID);
                        }
                        else
                        {
                            Routes = defRoutes;
                            Equipments = defEquipments;
                            SelectedRoute = null;
                            SelectedEquipment = null;
                            SelectedLocation = null;
                        }
                    }
                    
                }
                else
                {
                    // A null response from the route call is handled the same way as an empty
                    // route list.
                    if (Job != null && Job.Route != null)
                    {
                        defRoutes.Add(Job.Route);
                        Routes = defRoutes;
                        SelectedRoute = Job.Route;
                        await GetEquipmentsByRoute(SelectedRoute.ObjectID);
                    }
                    else
                    {
                        Routes = defRoutes;
                        Equipments = defEquipments;
                        SelectedRoute = null;
                        SelectedEquipment = null;
                        SelectedLocation = null;
                    }
                }
                // For an existing job this switches to the Work Assignment History tab, except
                // when the service type code is "CB" and AcknowledgementDateTime has no value; in
                // that case the screen stays on Details. Progress is hidden first because the
                // history tab load runs its own loading.
                if (!IsNew)
                {
                    if (Job.TypeOfService == null || !Job.TypeOfService.CodeName.Equals("CB") || Job.AcknowledgementDateTime.HasValue)
                    {
                        mProgressService.HideProgress();
                        mPlatformService.HideNetworkIndicator();
                        needCloseProgress = false;
                        TabWorkAssignmentHistoryClickCommand.Execute();
                    }
                }
            }
            catch (SessionExpiredException)
            {
                // The base class's session expiry handler is called without being awaited, and the
                // progress is then hidden below.
                HandleSessionExpiredAsync();
            }
            if (needCloseProgress)
            {
                mProgressService.HideProgress();
                mPlatformService.HideNetworkIndicator();
            }
        }
        /// <summary>
        /// Each command property creates its MvxCommand on first read and caches it in the matching
        /// field, so later reads return the same instance.
        /// </summary>
        public MvxCommand ShowTabAllsMenuClickCommand
        {
            get
            {
                return mShowTabAllsMenuClickCommand ?? (mShowTabAllsMenuClickCommand = new MvxCommand(ShowTabAllsMenuClick));
            }
        }
        private void ShowTabAllsMenuClick()
        {
            View.ShowTabAllsMenu();
        }
        public MvxCommand HideTabAllsMenuClickCommand
        {
            get
            {
                return mHideTabAllsMenuClickCommand ?? (mHideTabAllsMenuClickCommand = new MvxCommand(HideTabAllsMenuClick));
            }
        }
        private void HideTabAllsMenuClick()
        {
            View.HideTabAllsMenu();
        }
        public MvxCommand CameraClickCommand
        {
            get
            {
                return mCameraClickCommand ?? (mCameraClickCommand = new MvxCommand(CameraClick));
            }
        }
        /// <summary>
        /// Does nothing while the attachment tab is already showing, or while attachments are
        /// disabled, as they are for a new job.
        /// </summary>
        private void CameraClick()
        {
            if (HasAttachment || !AttachmentsTabEnabled)
                return;

            GoToAttachment();
        }
        /// <summary>
        /// Opens the attachment tab the same way TabAttachmentClick does, but awaits the attachment
        /// load, waits 500 ms and then starts the upload command. The order matters: the upload
        /// starts only after the list has loaded. Without a View nothing happens.
        /// </summary>
        private async void GoToAttachment()
        {
            if (View != null)
            {
                SelectNoTab();
                HasAttachment = true;
                HasCameraIcon = false;
                View.GoToTab(TabType.Attachment);
                View.HideTabAllsMenu();
                await AttachmentVm.GetDataAsync(true, false);
                await Task.Delay(500);
                AttachmentVm.UploadAttachmentClickCommand.Execute();
            }
        }
        public MvxCommand<string> WorkflowActionButtonClickCommand
        {
            get
            {
                return mWorkflowActionButtonClickCommand ?? (mWorkflowActionButtonClickCommand = new MvxCommand<string>(WorkflowActionButtonClick));
            }
        }
        /// <summary>
        /// Handles a workflow button by its action code. For "SubmitForClosure" it runs the
        /// checklist checks first and stops on the first failure, which has already shown a message
        /// and opened the matching tab. It then shows progress, enforces the Job Done rule, saves
        /// editable details, asks for confirmation when no signature exists and finally submits
        /// through SubmitActionAsync without a second progress display.
        /// </summary>
        private async void WorkflowActionButtonClick(string actionCode)
        {
            if (actionCode.Equals("SubmitForClosure") && Job.TypeOfService != null)
            {
                // A job whose service type code is in either of these lists must have a work
                // checklist at all. The item-level check below applies to every service type.
                var mandatoryServiceTypes = new[] { "BCA", "AT", "FLT","NLT" };
                var mandatoryServiceTypeForCommissioningCode = new[] { "RS" };
                if (mandatoryServiceTypes.Contains(Job.TypeOfService.CodeName) || mandatoryServiceTypeForCommissioningCode.Contains(Job.TypeOfService.CodeName))
                {
                    if (ValidateMandatoryChecklist())
                        return;
                }
                if (ValidateValidChecklist())
                    return;

                // For "SQA" jobs, a safety checklist must exist and every mandatory item in it
                // must be answered. The item rules are the same as in ValidateValidChecklist,
                // applied to CheckListForSafety.
                if (Job.TypeOfService.CodeName.Equals("SQA"))
                {
                    if (Job.CheckListForSafety == null)
                    {
                        mMessageboxService.Show("", "You need to complete checklist for safety before closing job.");
                        TabChecklistForSafetyClickCommand.Execute();
                        return;
                    }
                    else
                    {
                        if (Job.CheckListForSafety.CheckListItems != null)
                        {
                            foreach (var item in Job.CheckListForSafety.CheckListItems)
                            {
                                if (item.IsMandatoryField != null && item.IsMandatoryField == 1)
                                {
                                    // A null CheckListType becomes 5, which matches no case, so
                                    // such items pass. Types 0 to 2 fail on a null response or an
                                    // empty SelectedResponses list; a response whose
                                    // SelectedResponses is null passes. Types 3 and 4 fail when
                                    // Remarks is null or empty.
                                    var type = item.CheckListType ?? 5;
                                    switch (type)
                                    {
                                        case 0:
                                        case 1:
                                        case 2:
                                            if ((item.Response == null) || (item.Response != null && item.Response.SelectedResponses != null && item.Response.SelectedResponses.Count == 0))
                                            {
                                                mMessageboxService.Show("", "You need to complete checklist for safety before closing job.");
                                                TabChecklistForSafetyClickCommand.Execute();
                                                return;
                                            }
                                            break;
                                        case 3:
                                        case 4:
                                            if (item.Response == null || (string.IsNullOrEmpty(item.Response.Remarks)))
                                            {
                                                mMessageboxService.Show("", "You need to complete checklist for safety before closing job.");
                                                TabChecklistForSafetyClickCommand.Execute();
                                                return;
                                            }
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Progress starts only after validation, so the early returns above have nothing to
            // hide. Each return from here on hides it first.
            mPlatformService.ShowNetworkIndicator();
            mProgressService.ShowProgress();

            // A "CB" job whose equipment's ERPOrganization is "Private" must have Job Done filled
            // before closure. If the job has none yet, the value typed in the checklist child is
            // saved through UpdateFeedback. If that is empty too, a toast is shown and the
            // checklist tab opens.
            if(actionCode.Equals("SubmitForClosure") && string.IsNullOrEmpty(Job.JobDone) && Job.TypeOfService != null && Job.TypeOfService.CodeName.Equals("CB") && Job.Equipment != null && Job.Equipment.ERPOrganization != null && Job.Equipment.ERPOrganization.Equals("Private")) 
            {
                if(!string.IsNullOrEmpty(ChecklistVm.JobDone))
                    await ChecklistVm.UpdateFeedback(false);
                else
                {
                    mMessageboxService.ShowToast("Job Done is required", 1500);
                    TabChecklistClickCommand.Execute();
                    mPlatformService.HideNetworkIndicator();
                    mProgressService.HideProgress();
                    return;
                } 
            }

            // Pending edits on the Details tab are saved before the action is submitted. A failed
            // save stops the action, so the server never receives an action based on unsaved
            // details.
            if (HasDetails && DetailsVm.IsEditable)
            {
                if (!await DetailsVm.UpdateJobAsync(false))
                {
                    mPlatformService.HideNetworkIndicator();
                    mProgressService.HideProgress();
                    return;
                }
            }
            if (actionCode.Equals("SubmitForClosure"))
            {
                // The user is asked to confirm only when there is neither a newly drawn signature
                // image nor a stored SignatureURL. "Proceed" submits, and "Back" leaves the job
                // unchanged.
                if (SignatureVm.SignatureImage == null && string.IsNullOrEmpty(Job.SignatureURL))
                {
                    mMessageboxService.ShowOptions("", "You are proceeding to complete the job with no Completion Signature.", "Proceed", async () =>
                    {
                        // hasProgress is false because this method already shows and hides the
                        // indicators around the whole flow.
                        await SubmitActionAsync(actionCode, false);
                    }, "Back", () =>
                    {
                        return;
                    }, true);
                }
                else
                    await SubmitActionAsync(actionCode, false);
            }
            else
                await SubmitActionAsync(actionCode, false);
            mPlatformService.HideNetworkIndicator();
            mProgressService.HideProgress();
        }

        /// <summary>
        /// Returns true when the check fails, meaning the job has no work checklist at all. In that
        /// case it has already shown a message and opened the checklist tab, and the caller simply
        /// returns.
        /// </summary>
        bool ValidateMandatoryChecklist()
        {
            var isMissedMandatoryChecklist = false;
            if (Job.CheckList == null)
            {
                mMessageboxService.Show("", "You need to complete checklist for work before closing job.");
                TabChecklistClickCommand.Execute();
                isMissedMandatoryChecklist = true;
            }

            return isMissedMandatoryChecklist;
        }

        /// <summary>
        /// Returns true at the first mandatory work checklist item that has no answer, after
        /// showing a message and opening the checklist tab. A job with no checklist returns false
        /// here; whether it needs one is decided by ValidateMandatoryChecklist.
        /// </summary>
        bool ValidateValidChecklist()
        {
            if (Job.CheckList == null)
                return false;

            if (Job.CheckList.CheckListItems != null)
            {
                foreach (var item in Job.CheckList.CheckListItems)
                {
                    if (item.IsMandatoryField != null && item.IsMandatoryField == 1)
                    {
                        var type = item.CheckListType ?? 5;
                        switch (type)
                        {
                            case 0:
                            case 1:
                            case 2:
                                if ((item.Response == null) || (item.Response != null && item.Response.SelectedResponses != null && item.Response.SelectedResponses.Count == 0))
                                {
                                    mMessageboxService.Show("", "You need to complete checklist for work before closing job.");
                                    TabChecklistClickCommand.Execute();
                                    return true;
                                }
                                break;
                            case 3:
                            case 4:
                                if (item.Response == null || (string.IsNullOrEmpty(item.Response.Remarks)))
                                {
                                    mMessageboxService.Show("", "You need to complete checklist for work before closing job.");
                                    TabChecklistClickCommand.Execute();
                                    return true;
                                }
                                break;
                        }
                    }
                }
            }
            return false;
        }
        public MvxCommand DraftClickCommand
        {
            get
            {
                return mDraftClickCommand ?? (mDraftClickCommand = new MvxCommand(DraftClick));
            }
        }
        /// <summary>
        /// Creates the new job through the details child.
        /// </summary>
        private void DraftClick()
        {
            DetailsVm.CreateJob();
        }

        public MvxCommand SaveClickCommand
        {
            get
            {
                return mSaveClickCommand ?? (mSaveClickCommand = new MvxCommand(SaveClick));
            }
        }
        /// <summary>
        /// Saves only the tab that is showing, testing Details, Resolution, Signature, Checklist
        /// and Checklist For Safety in that order. On any other tab the click does nothing.
        /// </summary>
        private void SaveClick()
        {
            if (HasDetails)
                DetailsVm.UpdateJobAsync(true);
            else if (HasResolution)
                _ = ResolutionVm.UpdateJobAsync();
            else if (HasSignature)
                _ = SignatureVm.UpdateJobAsync();
            else if (HasChecklist)
                ChecklistVm.SaveChecklistAsync(true);
            else if (HasChecklistForSafety)
                ChecklistForSafetyVm.SaveChecklistAsync(true);
        }
        public MvxCommand CancelClickCommand
        {
            get
            {
                return mCancelClickCommand ?? (mCancelClickCommand = new MvxCommand(CancelClick));
            }
        }
        /// <summary>
        /// Cancel, Close, Assignment, Execution, Approve and Reject each forward a fixed action
        /// code to SubmitActionAsync, which shows its own progress and checks the job and network
        /// first.
        /// </summary>
        private void CancelClick()
        {
            _ = SubmitActionAsync("Cancel");
        }
        public MvxCommand CloseClickCommand
        {
            get
            {
                return mCloseClickCommand ?? (mCloseClickCommand = new MvxCommand(CloseClick));
            }
        }
        private void CloseClick()
        {
            _ = SubmitActionAsync("Close");
        }
        public MvxCommand AssignmentClickCommand
        {
            get
            {
                return mAssignmentClickCommand ?? (mAssignmentClickCommand = new MvxCommand(AssignmentClick));
            }
        }
        private void AssignmentClick()
        {
            _ = SubmitActionAsync("SubmitForAssignment");
        }
        public MvxCommand ExecutionClickCommand
        {
            get
            {
                return mExecutionClickCommand ?? (mExecutionClickCommand = new MvxCommand(ExecutionClick));
            }
        }
        private void ExecutionClick()
        {
            _ = SubmitActionAsync("SubmitForExecution");
        }
        public MvxCommand ManagerApprovalClickCommand
        {
            get
            {
                return mManagerApprovalClickCommand ?? (mManagerApprovalClickCommand = new MvxCommand(ManagerApprovalClick));
            }
        }
        /// <summary>
        /// For a new job this first creates it through the details child and then submits
        /// "SubmitForManagerApproval" for the returned ObjectID. If the submit returns null, the
        /// created job is kept and the toast reads "Saved as draft!"; otherwise it reads "Submit!".
        /// An existing job goes straight to SubmitActionAsync.
        /// </summary>
        private async void ManagerApprovalClick()
        {
            if (IsNew)
            {
                mPlatformService.ShowNetworkIndicator();
                mProgressService.ShowProgress();
                var rs = await DetailsVm.CreateJobWithoutProgress();
                if (rs != null)
                {
                    try
                    {
                        var result = await mApiService.SubmitJobAction(rs.ObjectID, "SubmitForManagerApproval");
                        if (result != null)
                        {
                            // Other subscribers to UpdateDataMessage<Job> get the new job, with
                            // HasProgress false so they refresh without their own progress
                            // display.
                            Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new UpdateDataMessage<Job>(this, UpdateType.Refresh, result) { HasProgress = false });
                            Job = result;
                            RefreshUisByJob();
                        }
                        else
                        {
                            Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new UpdateDataMessage<Job>(this, UpdateType.Refresh, rs) { HasProgress = false });
                            Job = rs;
                            RefreshUisByJob();
                        }
                        // Reloads only the child whose tab is showing, testing the tabs in this
                        // order, so that tab reflects the job returned by the server.
                        if (HasDetails)
                        {
                            await DetailsVm.GetDataAsync(false);
                        }
                        else if (HasResolution)
                        {
                            await ResolutionVm.GetDataAsync(false);
                        }
                        else if (HasTechnicians)
                        {
                            await TechniciansVm.GetDataAsync(false);
                        }
                        else if (HasWorkAssignmentHistory)
                        {
                            await WorkAssignmentHistoryVm.GetDataAsync(false);
                        }
                        else if (HasTechnicianTrackingHistory)
                        {
                            await TechnicianTrackingHistoryVm.GetDataAsync(false);
                        }
                        else if (HasChecklist)
                        {
                            await ChecklistVm.GetDataAsync(false);
                        }
                        else if (HasChecklistForSafety)
                        {
                            await ChecklistForSafetyVm.GetDataAsync(false);
                        }
                        else if (HasSignature)
                        {
                            await SignatureVm.GetDataAsync(false);
                        }
                        else if (HasComment)
                        {
                            await CommentVm.GetDataAsync(false);
                        }
                        else if (HasAttachment)
                        {
                            await AttachmentVm.GetDataAsync(false, true);
                        }
                        else if (HasEquipmentMaintenanceHistory)
                        {
                            await EquipmentMaintenanceHistoryVm.GetDataAsync(false);
                        }

                        if (result != null)
                            Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Submit!", 1500);
                        else
                            Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Saved as draft!", 1500);
                    }
                    catch (SessionExpiredException)
                    {
                        HandleSessionExpiredAsync();
                    }
                }
                // Runs whether or not the create succeeded, so the indicators shown above are
                // always cleared on this path.
                mPlatformService.HideNetworkIndicator();
                mProgressService.HideProgress();
            }
            else
            {
                _ = SubmitActionAsync("SubmitForManagerApproval");
            }
        }
        public MvxCommand ClosureClickCommand
        {
            get
            {
                return mClosureClickCommand ?? (mClosureClickCommand = new MvxCommand(ClosureClick));
            }
        }
        /// <summary>
        /// Runs the closure checks before submitting "SubmitForClosure". A null job does nothing.
        /// </summary>
        private void ClosureClick()
        {
            if (Job == null)
                return;

            if (Job.TypeOfService != null)
            {
                var mandatoryServiceTypes = new[] { "BCA", "AT", "FLT", "NLT" };
                var mandatoryServiceTypes2 = new[] { "DC", "RS" };
                // Here the checklist must exist for "CB" jobs whose equipment's ERPOrganization is
                // "Private", and for the codes in either list, which includes "DC" as well as
                // "RS".
                if ((Job.TypeOfService.CodeName.Equals("CB") && Job.Equipment != null && Job.Equipment.ERPOrganization != null && Job.Equipment.ERPOrganization.Equals("Private"))
                    || mandatoryServiceTypes.Contains(Job.TypeOfService.CodeName) || mandatoryServiceTypes2.Contains(Job.TypeOfService.CodeName))
                {
                    if (ValidateMandatoryChecklist())
                        return;
                }
                if (ValidateValidChecklist())
                    return;

                if (Job.TypeOfService.CodeName.Equals("SQA"))
                {
                    if (Job.CheckListForSafety == null)
                    {
                        mMessageboxService.Show("", "You need to complete checklist for safety before closing job.");
                        TabChecklistForSafetyClickCommand.Execute();
                        return;
                    }
                    else
                    {
                        if (Job.CheckListForSafety.CheckListItems != null)
                        {
                            foreach (var item in Job.CheckListForSafety.CheckListItems)
                            {
                                if (item.IsMandatoryField != null && item.IsMandatoryField == 1)
                                {
                                    var type = item.CheckListType ?? 5;
                                    switch (type)
                                    {
                                        case 0:
                                        case 1:
                                        case 2:
                                            if ((item.Response == null) || (item.Response != null && item.Response.SelectedResponses != null && item.Response.SelectedResponses.Count == 0))
                                            {
                                                mMessageboxService.Show("", "You need to complete checklist for safety before closing job.");
                                                TabChecklistForSafetyClickCommand.Execute();
                                                return;
                                            }
                                            break;
                                        case 3:
                                        case 4:
                                            if (item.Response == null || (string.IsNullOrEmpty(item.Response.Remarks)))
                                            {
                                                mMessageboxService.Show("", "You need to complete checklist for safety before closing job.");
                                                TabChecklistForSafetyClickCommand.Execute();
                                                return;
                                            }
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            _ = SubmitActionAsync("SubmitForClosure");
        }
        public MvxCommand ApproveClickCommand
        {
            get
            {
                return mApproveClickCommand ?? (mApproveClickCommand = new MvxCommand(ApproveClick));
            }
        }
        private void ApproveClick()
        {
            _ = SubmitActionAsync("ManagerApprove");
        }
        public MvxCommand RejectClickCommand
        {
            get
            {
                return mRejectClickCommand ?? (mRejectClickCommand = new MvxCommand(RejectClick));
            }
        }
        private void RejectClick()
        {
            _ = SubmitActionAsync("WorkReject");
        }
        public MvxCommand DeleteClickCommand
        {
            get
            {
                return mDeleteClickCommand ?? (mDeleteClickCommand = new MvxCommand(DeleteClick));
            }
        }
        /// <summary>
        /// Deletes the job after checking for internet access. Only a response with Status 1 counts
        /// as success: it publishes a refresh message, shows a toast and closes this view model
        /// through the navigation service. A null response or any other status leaves the screen
        /// open with no message.
        /// </summary>
        private async void DeleteClick()
        {
            if (Job == null)
                return;

            if (!NetworkConnectivity.HasInternetAccess)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }
            mPlatformService.ShowNetworkIndicator();
            mProgressService.ShowProgress();
            try
            {
                var rs = await mApiService.DeleteJob(Job.ObjectID);
                if (rs != null && rs.Status == 1)
                {
                    // This message carries no job and sets HasProgress to true, so receivers can
                    // tell it apart from the per-job refreshes sent after a submit.
                    Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new UpdateDataMessage<Job>(this, UpdateType.Refresh) { HasProgress = true });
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
        public MvxCommand TabDetailsClickCommand
        {
            get
            {
                return mTabDetailsClickCommand ?? (mTabDetailsClickCommand = new MvxCommand(TabDetailsClick));
            }
        }
        /// <summary>
        /// Details has no enabled flag, so it can be opened even for a new job. A click while
        /// Details is already showing does nothing, and nothing changes without a View. The load is
        /// started without being awaited.
        /// </summary>
        private void TabDetailsClick()
        {
            if (HasDetails)
                return;

            if (View != null)
            {
                SelectNoTab();
                HasCameraIcon = true;
                HasDetails = true;
                View.GoToTab(TabType.Details);
                _ = mDetailsVm.GetDataAsync(true);
                View.HideTabAllsMenu();
            }
        }
        public MvxCommand TabResolutionClickCommand
        {
            get
            {
                return mTabResolutionClickCommand ?? (mTabResolutionClickCommand = new MvxCommand(TabResolutionClick));
            }
        }
        /// <summary>
        /// Every tab click below follows the same pattern: return if the tab is already showing or
        /// disabled; otherwise clear all tab flags, set this one, switch the view, start the
        /// child's load and hide the all-tabs menu.
        /// </summary>
        private void TabResolutionClick()
        {
            if (HasResolution || !ResolutionTabEnabled)
                return;

            if (View != null)
            {
                SelectNoTab();
                HasResolution = true;
                HasCameraIcon = true;
                View.GoToTab(TabType.Resolution);
                _ = ResolutionVm.GetDataAsync(true);
                View.HideTabAllsMenu();
            }
        }
        public MvxCommand TabTechniciansClickCommand
        {
            get
            {
                return mTabTechniciansClickCommand ?? (mTabTechniciansClickCommand = new MvxCommand(TabTechniciansClick));
            }
        }
        private void TabTechniciansClick()
        {
            if (HasTechnicians || !TechniciansTabEnabled)
                return;

            if (View != null)
            {
                SelectNoTab();
                HasTechnicians = true;
                HasCameraIcon = true;
                View.GoToTab(TabType.Technicians);
                _ = TechniciansVm.GetDataAsync(true);
                View.HideTabAllsMenu();
            }
        }
        public MvxCommand TabWorkAssignmentHistoryClickCommand
        {
            get
            {
                return mTabWorkAssignmentHistoryClickCommand ?? (mTabWorkAssignmentHistoryClickCommand = new MvxCommand(TabWorkAssignmentHistoryClick));
            }
        }
        private void TabWorkAssignmentHistoryClick()
        {
            _ = TabWorkAssignmentHistoryClickAsync();
        }

        /// <summary>
        /// A public awaitable version. It hides the menu before awaiting the load, so the switch
        /// shows at once and the returned task ends only when the history data has loaded.
        /// </summary>
        public async Task TabWorkAssignmentHistoryClickAsync()
        {
            if (HasWorkAssignmentHistory || !HistoryTabEnabled)
                return;

            if (View != null)
            {
                SelectNoTab();
                HasCameraIcon = true;
                HasWorkAssignmentHistory = true;
                View.GoToTab(TabType.WorkAssignmentHistory);
                View.HideTabAllsMenu();
                await WorkAssignmentHistoryVm.GetDataAsync(true);
            }
        }
        public MvxCommand TabTechnicianTrackingHistoryClickCommand
        {
            get
            {
                return mTabTechnicianTrackingHistoryClickCommand ?? (mTabTechnicianTrackingHistoryClickCommand = new MvxCommand(TabTechnicianTrackingHistoryClick));
            }
        }
        /// <summary>
        /// Unlike most tab clicks, this one awaits the child load, though as an async void method
        /// it cannot be awaited by its caller.
        /// </summary>
        private async void TabTechnicianTrackingHistoryClick()
        {
            if (HasTechnicianTrackingHistory || !TechnicianTrackingHistoryTabEnabled)
                return;

            if (View != null)
            {
                SelectNoTab();
                HasCameraIcon = true;
                HasTechnicianTrackingHistory = true;
                View.GoToTab(TabType.TechnicianTrackingHistory);
                View.HideTabAllsMenu();


                await TechnicianTrackingHistoryVm.GetDataAsync(true);
            }
        }
        public MvxCommand TabChecklistClickCommand
        {
            get
            {
                return mTabChecklistClickCommand ?? (mTabChecklistClickCommand = new MvxCommand(TabChecklistClick));
            }
        }
        private void TabChecklistClick()
        {
            if (HasChecklist || !ChecklistTabEnabled)
                return;

            if (View != null)
            {
                SelectNoTab();
                HasChecklist = true;
                HasCameraIcon = true;
                View.GoToTab(TabType.Checklist);

                _ = ChecklistVm.GetDataAsync(true);

                View.HideTabAllsMenu();
            }
        }
        public MvxCommand TabChecklistForSafetyClickCommand
        {
            get
            {
                return mTabChecklistForSafetyClickCommand ?? (mTabChecklistForSafetyClickCommand = new MvxCommand(TabChecklistForSafetyClick));
            }
        }
        private void TabChecklistForSafetyClick()
        {
            if (HasChecklistForSafety || !ChecklistForSafetyTabEnabled)
                return;

            if (View != null)
            {
                SelectNoTab();
                HasChecklistForSafety = true;
                HasCameraIcon = true;
                View.GoToTab(TabType.ChecklistForSafety);

                _ = ChecklistForSafetyVm.GetDataAsync(true);

                View.HideTabAllsMenu();
            }
        }
        public MvxCommand TabSignatureClickCommand
        {
            get
            {
                return mTabSignatureClickCommand ?? (mTabSignatureClickCommand = new MvxCommand(TabSignaturetClick));
            }
        }
        /// <summary>
        /// The signature tab follows the shared pattern; the command above refers to the method by
        /// this name.
        /// </summary>
        private void TabSignaturetClick()
        {
            if (HasSignature || !SignatureTabEnabled)
                return;

            if (View != null)
            {
                SelectNoTab();
                HasCameraIcon = true;
                HasSignature = true;
                View.GoToTab(TabType.Signature);
                _ = SignatureVm.GetDataAsync(true);
                View.HideTabAllsMenu();
            }
        }
        public MvxCommand TabCommentClickCommand
        {
            get
            {
                return mTabCommentClickCommand ?? (mTabCommentClickCommand = new MvxCommand(TabCommentClick));
            }
        }
        private void TabCommentClick()
        {
            if (HasComment || !CommentTabEnabled)
                return;

            if (View != null)
            {
                SelectNoTab();
                HasComment = true;
                HasCameraIcon = true;
                View.GoToTab(TabType.Comment);
                _ = CommentVm.GetDataAsync(true);
                View.HideTabAllsMenu();
            }
        }
        public MvxCommand TabAttachmentClickCommand
        {
            get
            {
                return mTabAttachmentClickCommand ?? (mTabAttachmentClickCommand = new MvxCommand(TabAttachmentClick));
            }
        }
        /// <summary>
        /// The only tab that hides the camera icon, since this tab is where the camera shortcut
        /// leads.
        /// </summary>
        private void TabAttachmentClick()
        {
            if (HasAttachment || !AttachmentsTabEnabled)
                return;

            if (View != null)
            {
                SelectNoTab();
                HasAttachment = true;
                HasCameraIcon = false;
                View.GoToTab(TabType.Attachment);
                _ = AttachmentVm.GetDataAsync(true, false);
                View.HideTabAllsMenu();
            }
        }
        public MvxCommand TabEquipmentMaintenanceHistoryClickCommand
        {
            get
            {
                return mTabEquipmentMaintenanceHistoryClickCommand ?? (mTabEquipmentMaintenanceHistoryClickCommand = new MvxCommand(TabEquipmentMaintenanceHistoryClick));
            }
        }
        /// <summary>
        /// Follows the shared pattern but leaves HasCameraIcon as it was, so the icon keeps the
        /// state set by the previous tab.
        /// </summary>
        private void TabEquipmentMaintenanceHistoryClick()
        {
            if (HasEquipmentMaintenanceHistory || !EquipmentMaintenanceHistoryEnabled)
                return;

            if (View != null)
            {
                SelectNoTab();
                HasEquipmentMaintenanceHistory = true;
                View.GoToTab(TabType.EquipmentMaintenanceHistory);
                _ = EquipmentMaintenanceHistoryVm.GetDataAsync(true);
                View.HideTabAllsMenu();
            }
        }
        public MvxCommand<string> RouteItemClickCommand
        {
            get
            {
                return mRouteItemClickCommand ?? (mRouteItemClickCommand = new MvxCommand<string>(RouteItemClick));
            }
        }

        /// <summary>
        /// Called with the name picked in the route dropdown. "--" clears the route, the equipment
        /// list and the selection. Any other name selects the matching Route and loads that route's
        /// equipment with progress shown.
        /// </summary>
        private async void RouteItemClick(string routeName)
        {
            if (isFirstRouteLoading && mPlatformService.OS == OS.Droid)//the Android adapter loads twice
            {
                isFirstRouteLoading = false;
                return;
            }
            if (routeName.Equals("--"))
            {
                List<Equipment> rs = new List<Equipment>();
                Equipments = rs;
                SelectedRoute = null;
                SelectedEquipment = null;
                SelectedLocation = null;
            }
            else
            {
                // Looks the route up by its name in Routes. With duplicate names, FindIndex
                // returns the first one.
                var index = Routes.FindIndex(item => item.ObjectName == routeName);
                SelectedRoute = Routes[index];
                mProgressService.ShowProgress();
                mPlatformService.ShowNetworkIndicator();

                await GetEquipmentsByRoute(SelectedRoute.ObjectID);

                mProgressService.HideProgress();
                mPlatformService.HideNetworkIndicator();
            }
        }

        /// <summary>
        /// Creates each child through the MvvmCross view model loader with no saved state. Each
        /// child gets ParentVm before its InitData call, so anything InitData does through ParentVm
        /// already sees this view model. Initialize calls this once, before LoadData needs
        /// DetailsVm.
        /// </summary>
        private void InitChildVMs()
        {
            var viewModelLoader = Mvx.IoCProvider.Resolve<IMvxViewModelLoader>();
            DetailsVm = viewModelLoader.LoadViewModel(new MvxViewModelRequest(typeof(JobDetailsViewModel)), null) as JobDetailsViewModel;
            DetailsVm.ParentVm = this;
            DetailsVm.InitData();

            ResolutionVm = viewModelLoader.LoadViewModel(new MvxViewModelRequest(typeof(ResolutionViewModel)), null) as ResolutionViewModel;
            ResolutionVm.ParentVm = this;
            ResolutionVm.InitData();

            TechniciansVm = viewModelLoader.LoadViewModel(new MvxViewModelRequest(typeof(TechniciansViewModel)), null) as TechniciansViewModel;
            TechniciansVm.ParentVm = this;
            TechniciansVm.InitData();

            ChecklistVm = viewModelLoader.LoadViewModel(new MvxViewModelRequest(typeof(ChecklistViewModel)), null) as ChecklistViewModel;
            ChecklistVm.ParentVm = this;
            ChecklistVm.InitData();

            ChecklistForSafetyVm = viewModelLoader.LoadViewModel(new MvxViewModelRequest(typeof(ChecklistForSafetyViewModel)), null) as ChecklistForSafetyViewModel;
            ChecklistForSafetyVm.ParentVm = this;
            ChecklistForSafetyVm.InitData();

            SignatureVm = viewModelLoader.LoadViewModel(new MvxViewModelRequest(typeof(SignatureViewModel)), null) as SignatureViewModel;
            SignatureVm.ParentVm = this;
            SignatureVm.InitData();

            CommentVm = viewModelLoader.LoadViewModel(new MvxViewModelRequest(typeof(CommentViewModel)), null) as CommentViewModel;
            CommentVm.ParentVm = this;
            CommentVm.InitData();

            AttachmentVm = viewModelLoader.LoadViewModel(new MvxViewModelRequest(typeof(AttachmentViewModel)), null) as AttachmentViewModel;
            AttachmentVm.ParentVm = this;
            AttachmentVm.InitData();

            WorkAssignmentHistoryVm = viewModelLoader.LoadViewModel(new MvxViewModelRequest(typeof(WorkAssignmentHistoryViewModel)), null) as WorkAssignmentHistoryViewModel;
            WorkAssignmentHistoryVm.ParentVm = this;
            WorkAssignmentHistoryVm.InitData();

            TechnicianTrackingHistoryVm = viewModelLoader.LoadViewModel(new MvxViewModelRequest(typeof(TechnicianTrackingHistoryViewModel)), null) as TechnicianTrackingHistoryViewModel;
            TechnicianTrackingHistoryVm.ParentVm = this;
            TechnicianTrackingHistoryVm.InitData();

            EquipmentMaintenanceHistoryVm = viewModelLoader.LoadViewModel(new MvxViewModelRequest(typeof(EquipmentMaintenanceHistoryViewModel)), null) as EquipmentMaintenanceHistoryViewModel;
            EquipmentMaintenanceHistoryVm.ParentVm = this;
            EquipmentMaintenanceHistoryVm.InitData();
        }
        /// <summary>
        /// Clears all eleven tab flags. Every tab click calls this before setting its own flag,
        /// which keeps exactly one tab marked as showing.
        /// </summary>
        private void SelectNoTab()
        {
            HasDetails = false;
            HasResolution = false;
            HasTechnicians = false;
            HasWorkAssignmentHistory = false;
            HasTechnicianTrackingHistory = false;
            HasChecklist = false;
            HasChecklistForSafety = false;
            HasSignature = false;
            HasComment = false;
            HasAttachment = false;
            HasEquipmentMaintenanceHistory = false;
        }
        /// <summary>
        /// Loads the equipment for a route and selects the job's equipment, following the same
        /// steps LoadData uses for routes. One difference: an empty or null result gives an empty
        /// list with no "--" entry. The location follows the selected equipment's Location, or
        /// null.
        /// </summary>
        private async Task GetEquipmentsByRoute(string routeId)
        {
            try
            {
                var rs = await mApiService.GetEquipments(routeId);
                List<Equipment> defLst = new List<Equipment>();

                if (rs != null)
                {
                    if (rs.ListEquipment != null && rs.ListEquipment.Count > 0)
                    {
                        if (IsNew)
                        {
                            Equipments = rs.ListEquipment;
                            SelectedEquipment = null;
                        }
                        else if (Job != null)
                        {
                            if (Job.Equipment != null)
                            {
                                // Matches by ObjectID. For example, with a list holding ids [3, 5]
                                // and job equipment id 5, index 1 is selected. If the id is
                                // missing, the job's own equipment is appended so it can still be
                                // shown.
                                var index = (from a in rs.ListEquipment select a.ObjectID).ToList().IndexOf(Job.Equipment.ObjectID);
                                if (index >= 0)
                                {
                                    Equipments = rs.ListEquipment;
                                    SelectedEquipment = Equipments[index];
                                }
                                else
                                {
                                    rs.ListEquipment.Add(Job.Equipment);
                                    Equipments = rs.ListEquipment;
                                    SelectedEquipment = Job.Equipment;
                                }
                            }
                            else
                            {
                                Equipments = rs.ListEquipment;
                                SelectedEquipment = null;
                            }
                        }
                        // Only reached when the server returned equipment. A new job or a job
                        // without equipment leaves SelectedEquipment null, so the location becomes
                        // null.
                        if (SelectedEquipment != null)
                            SelectedLocation = SelectedEquipment.Location;
                        else
                            SelectedLocation = null;
                    }
                    else
                    {
                        Equipments = defLst;
                        SelectedEquipment = null;
                        SelectedLocation = null;
                    }
                }
                else
                {
                    Equipments = defLst;
                    SelectedEquipment = null;
                    SelectedLocation = null;
                }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }
        }
        /// <summary>
        /// Posts a workflow action code for the current job. It does nothing when Job is null and
        /// shows a toast when there is no internet. On a non-null response it broadcasts the new
        /// job, swaps it in, rebuilds tabs and buttons, reloads the child whose tab is showing and
        /// shows "Updated!". A null response changes nothing and shows no message. With hasProgress
        /// false, the caller owns the indicators.
        /// </summary>
        private async Task SubmitActionAsync(string action, bool hasProgress = true)
        {
            if (Job == null)
                return;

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
                var rs = await mApiService.SubmitJobAction(Job.ObjectID, action);
                if (rs != null)
                {
                    Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new UpdateDataMessage<Job>(this, UpdateType.Refresh, rs) { HasProgress = false });
                    Job = rs;
                    RefreshUisByJob();

                    if (HasDetails)
                    {
                        await DetailsVm.GetDataAsync(false);
                    }
                    else if (HasResolution)
                    {
                        await ResolutionVm.GetDataAsync(false);
                    }
                    else if (HasTechnicians)
                    {
                        await TechniciansVm.GetDataAsync(false);
                    }
                    else if (HasWorkAssignmentHistory)
                    {
                        await WorkAssignmentHistoryVm.GetDataAsync(false);
                    }
                    else if (HasChecklist)
                    {
                        await ChecklistVm.GetDataAsync(false);
                    }
                    else if (HasChecklistForSafety)
                    {
                        await ChecklistForSafetyVm.GetDataAsync(false);
                    }
                    else if (HasSignature)
                    {
                        await SignatureVm.GetDataAsync(false);
                    }
                    else if (HasComment)
                    {
                        await CommentVm.GetDataAsync(false);
                    }
                    else if (HasAttachment)
                    {
                        await AttachmentVm.GetDataAsync(false, true);
                    }
                    else if (HasEquipmentMaintenanceHistory)
                    {
                        await EquipmentMaintenanceHistoryVm.GetDataAsync(false);
                    }

                    Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Updated!", 1500);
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
        /// Rebuilds all tab and button state from Job, which must be non-null. Every tab is enabled
        /// and every workflow button flag is reset. The flags are then set again from the job's
        /// current workflow actions, and the header texts are refilled with "--" where values are
        /// missing.
        /// </summary>
        public void RefreshUisByJob()
        {
            IsNew = false;
            HasDraft = false;
            ResolutionTabEnabled = true;
            TechniciansTabEnabled = true;
            ChecklistTabEnabled = true;
            ChecklistForSafetyTabEnabled = true;
            HistoryTabEnabled = true;
            TechnicianTrackingHistoryTabEnabled = true;
            CommentTabEnabled = true;
            AttachmentsTabEnabled = true;
            SignatureTabEnabled = true;
            EquipmentMaintenanceHistoryEnabled = true;
            HasAssignment = false;

            HasExecution = false;
            HasManagerApproval = false;
            HasClosure = false;
            HasCancel = false;
            HasApprove = false;
            HasReject = false;
            HasClose = false;
            HasSave = false;

            ERPTicketID = Job.ERPTicketID ?? "--";
            HasDelete = Job.IsDeletable.GetValueOrDefault();
            IsFinalEnd = Job.IsFinalEnd.GetValueOrDefault();

            if (Job.CurrentActivity != null && Job.CurrentActivity.WorkflowActions != null)
            {
                // When the job is not at its final end, the first "SubmitForClosure" action is
                // removed from the job's own list. As a result HasClosure below becomes true only
                // for final-end jobs. For example, actions [SubmitForAssignment, SubmitForClosure]
                // on a job that is not final leave just [SubmitForAssignment].
                if (!IsFinalEnd && Job.CurrentActivity.WorkflowActions.Any(item => item.ActionCode.Equals("SubmitForClosure")))
                {
                    var first = Job.CurrentActivity.WorkflowActions.First(item => item.ActionCode.Equals("SubmitForClosure"));
                    Job.CurrentActivity.WorkflowActions.Remove(first);
                }
                WorkflowActions = Job.CurrentActivity.WorkflowActions;
                // A job counts as urgent only when IsStateADhocUrgent is 1 and the type of work
                // code is "TOWRepair". A null IsStateADhocUrgent counts as 0.
                var isUrgent = (Job.IsStateADhocUrgent ?? 0) == 1 && Job.TypeOfWork != null && (Job.TypeOfWork.CodeName ?? "").Equals("TOWRepair");
                // Passes isFirstLoad as true, so any change RefreshButtons makes to the action
                // list while the screen loads does not set mNeedUpdateJob.
                RefreshButtons(isUrgent, true);

                // Runs over the list as RefreshButtons left it. Urgency splits the two submit
                // buttons: assignment shows only for non-urgent jobs and manager approval only for
                // urgent ones.
                foreach (var item in Job.CurrentActivity.WorkflowActions)
                {
                    switch (item.ActionCode)
                    {
                        case "SubmitForAssignment":
                            HasAssignment = !isUrgent;
                            break;
                        case "SubmitForManagerApproval":
                            HasManagerApproval = isUrgent;
                            break;
                        case "SubmitForClosure":
                            HasClosure = true;
                            break;
                        case "ManagerApprove":
                            // The approve button needs the job to be at its final end as well as
                            // the action being present.
                            if (Job.IsFinalEnd ?? false)
                                HasApprove = true;
                            break;
                        case "WorkReject":
                            HasReject = true;
                            break;
                        case "Close":
                            HasClose = true;
                            break;
                    }
                }
            }
            else
            {
                WorkflowActions = new List<WorkflowAction>();
            }

            // Produces text such as "<user> on <date>". A missing user or date becomes "--", so a
            // job with neither reads "-- on --".
            CreatedByText = $"{Job.CreatedUser ?? "--"} on {(!Job.CreatedDateTime.HasValue ? "--" : Job.CreatedDateTime.ToDateTimeString())}";
            ModifiedByText = $"{Job.ModifiedUser ?? "--"} on {(!Job.ModifiedDateTime.HasValue ? "--" : Job.ModifiedDateTime.ToDateTimeString())}";
            // Taken as it is, so a job without assignees can show null here rather than the
            // initial "--".
            AssignedUsers = Job.AssignedUsersString;
            // The name from CurrentActivity wins when that object exists; otherwise the job's own
            // CurrentActivityName is used, with "--" for null.
            if (Job.CurrentActivity != null)
                CurrentStatus = Job.CurrentActivity.CurrentActivityName ?? "--";
            else
                CurrentStatus = Job.CurrentActivityName ?? "--";
            TMSCode = Job.TMSCode ?? "--";
            ERPPriority = Job.ERPPriority != null ? Job.ERPPriority.ObjectName : "--";

            ERPStatus = Job.Equipment != null ? Job.Equipment.ERPStatus : "--";
        }

        /// <summary>
        /// Fetches the job again by ObjectID and, when the server returns one, swaps it in,
        /// broadcasts it and rebuilds the UI state. It shows no progress and catches no exceptions,
        /// so callers handle both.
        /// </summary>
        public async Task RefreshJob()
        {
            if (Job == null)
                return;

            var rs = await mApiService.GetJob(Job.ObjectID);
            if (rs != null)
            {
                Job = rs;
                Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new UpdateDataMessage<Job>(this, UpdateType.Refresh, rs) { HasProgress = false });
                RefreshUisByJob();
            }
        }
        /// <summary>
        /// Adjusts the action list by urgency, but only while the job's current activity code is
        /// Draft, Queried or Query. An urgent job loses "SubmitForAssignment" and gains
        /// "SubmitForApproval"; a non-urgent job gets the reverse. Each change raises
        /// WorkflowActions, and outside the first load it also sets mNeedUpdateJob.
        /// </summary>
        public void RefreshButtons(bool isUrgent, bool isFirstLoad = false)
        {
            // In any other activity, or with no job, the list is left alone and mNeedUpdateJob is
            // cleared.
            if (Job == null || (!Job.CurrentActivity.CurrentActivityCode.Equals("Draft") && !Job.CurrentActivity.CurrentActivityCode.Equals("Queried") && !Job.CurrentActivity.CurrentActivityCode.Equals("Query")))
            {
                mNeedUpdateJob = false;
                return;
            }

            if (isUrgent)
            {
                if (WorkflowActions.Any(item => item.ActionCode.Equals("SubmitForAssignment")))
                {
                    var first = WorkflowActions.First(item => item.ActionCode.Equals("SubmitForAssignment"));
                    WorkflowActions.Remove(first);
                    mNeedUpdateJob = !isFirstLoad;
                    RaisePropertyChanged(() => WorkflowActions);
                }
                // The All check adds the action only when no entry with that code exists. For
                // example, [SubmitForAssignment] on an urgent draft becomes [SubmitForApproval],
                // with one removal and one addition.
                if (WorkflowActions.All(item => !item.ActionCode.Equals("SubmitForApproval")))
                {
                    var rs = new WorkflowAction() { ActionCode = "SubmitForApproval", ActionName = "Submit For Approval" };
                    WorkflowActions.Add(rs);
                    mNeedUpdateJob = !isFirstLoad;
                    RaisePropertyChanged(() => WorkflowActions);
                }
            }
            else
            {
                if (WorkflowActions.Any(item => item.ActionCode.Equals("SubmitForApproval")))
                {
                    var first = WorkflowActions.First(item => item.ActionCode.Equals("SubmitForApproval"));
                    WorkflowActions.Remove(first);
                    mNeedUpdateJob = !isFirstLoad;
                    RaisePropertyChanged(() => WorkflowActions);
                }
                // The mirror case: a non-urgent draft holding [SubmitForApproval] ends up with
                // [SubmitForAssignment].
                if (WorkflowActions.All(item => !item.ActionCode.Equals("SubmitForAssignment")))
                {
                    var rs = new WorkflowAction() { ActionCode = "SubmitForAssignment", ActionName = "Submit For Assignment" };
                    WorkflowActions.Add(rs);
                    mNeedUpdateJob = !isFirstLoad;
                    RaisePropertyChanged(() => WorkflowActions);
                }
            }
        }


    }
}

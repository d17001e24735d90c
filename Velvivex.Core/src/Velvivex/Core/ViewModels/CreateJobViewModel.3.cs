/*
 * Backs a job screen that both creates new jobs and works on existing ones through eleven tabbed
 * child view models. Prepare stores the incoming job, and a null job means a new one. Initialize
 * builds the children and then either locks every tab except details (new job) or derives the
 * action buttons and header texts from the job through RefreshUisByJob. LoadData fills the route
 * and equipment pickers from the API. Each tab handler clears all Has* flags through SelectNoTab
 * and then sets its own, so the flag left true marks the visible tab. Workflow buttons send action
 * codes through SubmitActionAsync, which replaces Job with the server's copy, re-derives the UI
 * and reloads the visible tab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Platform;
using MvvmCross.Platform.Platform;
using velvivex.core.Models;
using velvivex.core.Helpers;
using velvivex.core.Messengers;
using velvivex.core.Services;
using velvivex.core.Exceptions;

namespace velvivex.core.ViewModels
{
    /// <summary>
    /// A tabbed job editor whose tabs are separate child view models, each created in InitChildVMs
    /// with this object as its ParentVm. It shares the base services (progress, platform, API,
    /// message box) with those children.
    /// </summary>
    public class CreateJobViewModel : BaseViewModel<Job>
    {
        #region Fields
        /// <summary>
        /// Written only by RefreshButtons. It becomes true when that method edits the workflow
        /// action list outside a first load, and it is reset to false whenever the job is not in a
        /// Draft, Queried or Query activity. If a call changes nothing, the earlier value stays.
        /// </summary>
        public bool mNeedUpdateJob;
        /// <summary>
        /// Filled from the Mvx container in the constructor rather than from the cacheService
        /// argument, which is passed on to the base class.
        /// </summary>
        private ICacheService mCacheService;

        /// <summary>
        /// Child view models, one per tab. They are null until Initialize runs InitChildVMs, so tab
        /// commands, LoadData and DropdownSelectedEquipment all depend on Initialize having run
        /// first.
        /// </summary>
        private JobDetailsViewModel mDetailsVm;
        private ResolutionViewModel mResolutionVm;
        private TechniciansViewModel mTechniciansVm;
        private WorkAssignmentHistoryViewModel mWorkAssignmentHistoryVm;
        private TechnicianTrackingHistoryViewModel mTechnicianTrackingHistoryVm;
        private ChecklistViewModel mChecklistVm;
        private ChecklistForSafetyViewModel mChecklistForSafetyVm;
        private SignatureViewModel mSignatureVm;
        private CommentViewModel mCommentVm;
        private AttachmentViewModel mAttachmentVm;
        private EquipmentMaintenanceHistoryViewModel mEquipmentMaintenanceHistoryVm;

        /// <summary>
        /// Job being edited, or null while a new job is being created. SubmitActionAsync,
        /// ManagerApprovalClick and RefreshJob replace it with server copies.
        /// </summary>
        private Job mJob;
        private bool mIsNew;
        /// <summary>
        /// The "--" defaults stay visible for a new job, because only RefreshUisByJob overwrites
        /// these header texts.
        /// </summary>
        private string mCreatedByText = "--";
        private string mModifiedByText = "--";
        private string mAssignedUsers = "--";
        private string mCurrentStatus;
        private string mTMSCode;
        private string mERPPriority;
        /// <summary>
        /// True on every tab except attachments. TabAttachmentClick and GoToAttachment hide it, and
        /// the other tab handlers (apart from equipment maintenance history) show it again.
        /// </summary>
        private bool mHasCameraIcon = true;
        /// <summary>
        /// After RefreshUisByJob this is the same list object as
        /// Job.CurrentActivity.WorkflowActions, so the removals and additions made in
        /// RefreshButtons also change the job's own list.
        /// </summary>
        private List<WorkflowAction> mWorkflowActions;
        private bool mIsFinalEnd;

        /// <summary>
        /// Visibility of the fixed action buttons. HasDraft is true only for a new job.
        /// RefreshUisByJob clears the others and then sets them again from the job's workflow
        /// actions.
        /// </summary>
        private bool mHasDraft;
        private bool mHasSave;
        private bool mHasCancel;
        private bool mHasClose;
        private bool mHasAssignment;
        private bool mHasExecution;
        private bool mHasManagerApproval;
        private bool mHasClosure;
        private bool mHasApprove;
        private bool mHasReject;
        private bool mHasDelete;

        /// <summary>
        /// Once LoadData has run, the first entry is a placeholder route named "--". RoutesText is
        /// rebuilt from this list each time Routes is assigned.
        /// </summary>
        private List<Route> mRoutes = new List<Route>();
        /// <summary>
        /// Holds the route names shown in the picker. RouteItemClick maps a picked name back
        /// through RoutesText.IndexOf into Routes, so positions line up only while every route has
        /// a non-empty ObjectName.
        /// </summary>
        private MvxObservableCollection<string> mRoutesText = new MvxObservableCollection<string>();
        private Route mSelectedRoute;

        /// <summary>
        /// Full equipment list for the selected route. SearchedEquipments is the subset filtered by
        /// EquipmentHint.
        /// </summary>
        private List<Equipment> mEquipments = new List<Equipment>();
        private List<Equipment> mSearchedEquipments = new List<Equipment>();
        private string mEquipmentHint;
        private Equipment mDropdownSelectedEquipment;
        private Equipment mSelectedEquipment;
        private AppLocation mSelectedLocation;
        private string mLocationText;
        private string mEquipmentPathText;
        private string mERPTicketID;
        private string mSiteBlockUnit;
        private string mERPStatus;

        /// <summary>
        /// Tab index from 0 to 10. The PageCurrent setter maps it to a tab handler.
        /// </summary>
        private int mPageCurrent;
        /// <summary>
        /// Starts as true so that the details tab counts as the visible one before any tab is
        /// clicked.
        /// </summary>
        private bool mHasDetails = true;
        private bool mHasResolution;
        private bool mHasTechnicians;
        private bool mHasWorkAssignmentHistory;
        private bool mHasTechnicianTrackingHistory;
        private bool mHasChecklist;
        private bool mHasChecklistForSafety;
        private bool mHasSignature;
        private bool mHasComment;
        private bool mHasAttachment;
        private bool mHasEquipmentMaintenanceHistory;

        /// <summary>
        /// Every tab other than details is disabled until RefreshUisByJob enables them all. Each
        /// tab handler checks its flag, so clicks on a disabled tab do nothing.
        /// </summary>
        private bool mResolutionTabEnabled;
        private bool mTechniciansTabEnabled;
        private bool mHistoryTabEnabled;
        private bool mTechnicianTrackingHistoryTabEnabled;
        private bool mChecklistTabEnabled;
        private bool mChecklistForSafetyTabEnabled;
        private bool mSignatureTabEnabled;
        private bool mCommentTabEnabled;
        private bool mAttachmentsTabEnabled;
        private bool mEquipmentMaintenanceHistoryEnabled;

        /// <summary>
        /// Each command is created on first access by its property and then reused.
        /// </summary>
        private MvxCommand mShowTabAllsMenuClickCommand;
        private MvxCommand mHideTabAllsMenuClickCommand;
        private MvxCommand mCameraClickCommand;
        private MvxCommand<string> mWorkflowActionButtonClickCommand;
        private MvxCommand mDraftClickCommand;
        private MvxCommand mSaveClickCommand;
        private MvxCommand mCancelClickCommand;
        private MvxCommand mCloseClickCommand;
        private MvxCommand mAssignmentClickCommand;
        private MvxCommand mExecutionClickCommand;
        private MvxCommand mManagerApprovalClickCommand;
        private MvxCommand mClosureClickCommand;
        private MvxCommand mApproveClickCommand;
        private MvxCommand mRejectClickCommand;
        private MvxCommand mDeleteClickCommand;
        private MvxCommand mTabDetailsClickCommand;
        private MvxCommand mTabResolutionClickCommand;
        private MvxCommand mTabTechniciansClickCommand;
        private MvxCommand mTabWorkAssignmentHistoryClickCommand;
        private MvxCommand mTabTechnicianTrackingHistoryClickCommand;
        private MvxCommand mTabChecklistClickCommand;
        private MvxCommand mTabChecklistForSafetyClickCommand;
        private MvxCommand mTabSignatureClickCommand;
        private MvxCommand mTabCommentClickCommand;
        private MvxCommand mTabAttachmentClickCommand;
        private MvxCommand mTabEquipmentMaintenanceHistoryClickCommand;
        private MvxCommand<string> mRouteItemClickCommand;
        /// <summary>
        /// On iOS the first RouteItemClick is ignored once, and then this flag is cleared. On other
        /// platforms it stays true but is never checked there.
        /// </summary>
        private bool isFirstRouteLoading = true;
        #endregion

        #region Life Cycle

        /// <summary>
        /// Forwards the injected services to the base class. The base class exposes them as
        /// mNavigationService, mProgressService, mPlatformService, mApiService and
        /// mMessageboxService.
        /// </summary>
        public CreateJobViewModel(IMvxNavigationService navigationService,
                                  IMessageboxService messageboxService,
                                  IPlatformService platformService,
                                  IProgressService progressService,
                                  IApiService apiService,
                                  ICacheService cacheService) : base(navigationService,
                                                                     messageboxService,
                                                                     progressService,
                                                                     platformService,
                                                                     apiService,
                                                                     cacheService)
        {
            mCacheService = Mvx.Resolve<ICacheService>();
        }

        /// <summary>
        /// Called before Initialize with the navigation parameter. A null job puts the screen in
        /// create mode, and any other job puts it in edit mode.
        /// </summary>
        public override void Prepare(Job job)
        {
            Job = job;
            IsNew = job == null;
        }

        /// <summary>
        /// The base initialization runs first, then the child view models are built. The children
        /// have to exist before LoadData or any tab command uses them.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();
            InitChildVMs();
            if (IsNew)
            {
                // Create mode: only the draft button is offered. All tabs except details stay
                // disabled until a saved job arrives and RefreshUisByJob enables them.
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
            {
                // Edit mode: the buttons, tab flags and header texts are derived from the job
                // passed to Prepare.
                RefreshUisByJob();
            }
        }

        /// <summary>
        /// Loads the screen data after the view is shown. It resets the view to details, loads
        /// details data, then builds the route list, picks the job's route and loads that route's
        /// equipment, and finally may switch to the work assignment history tab.
        /// </summary>
        protected override async void LoadData()
        {
            if (View != null)
            {
                // Puts the native tab control back on details. The Has* flags are left alone,
                // since HasDetails is already true on first load.
                View.GoToTab(TabType.Details);
            }
            // When ShowProgress returns false the whole load is skipped, before the network
            // indicator has been shown.
            if (!mProgressService.ShowProgress())
            {
                return;
            }

            mPlatformService.ShowNetworkIndicator();

            // Becomes false when the history branch below hides the progress itself, so the final
            // block does not hide it a second time.
            bool needCloseProgress = true;
            // Details data is awaited before the route list is fetched.
            await mDetailsVm.GetDataAsync(false);
            try
            {
                // The argument false is passed straight to the API service.
                RoutesResponse routesResponse = await mApiService.GetRouteList(false);
                // Fallback lists that each hold only a "--" placeholder. The *Text variables point
                // to the same list objects, not copies, so adding to tempRoutesText also adds to
                // tempRoutes.
                List<Route> tempRoutes = new List<Route>();
                tempRoutes.Add(new Route { ObjectName = "--" });
                List<Route> tempRoutesText = tempRoutes;
                List<Equipment> tempEquipments = new List<Equipment>();
                tempEquipments.Add(new Equipment { ObjectName = "--" });
                List<Equipment> tempEquipmentsText = tempEquipments;

                if (routesResponse != null)
                {
                    if (routesResponse.Routes != null && routesResponse.Routes.Count > 0)
                    {
                        // The placeholder is put first so that picker position 0 means no route.
                        // For example, a server list [A, B] becomes ["--", A, B].
                        routesResponse.Routes.Insert(0, new Route { ObjectName = "--" });

                        // A new job starts with no route selected, even though the list now
                        // contains the placeholder.
                        if (IsNew)
                        {
                            Routes = routesResponse.Routes;
                            SelectedRoute = null;
                        }
                        else if (Job != null)
                        {
                            if (Job.Route != null)
                            {
                                // The job's route is matched by ObjectID, not by reference. With
                                // ["--", A, B] and a job route whose ID equals B's, index is 2 and
                                // the server's B object is selected.
                                List<string> objectIds = routesResponse.Routes.Select(item => item.ObjectID).ToList();
                                int index = objectIds.IndexOf(Job.Route.ObjectID);
                                if (index >= 0)
                                {
                                    Routes = routesResponse.Routes;
                                    SelectedRoute = routesResponse.Routes[index];
                                }
                                else
                                {
                                    // If the job's route is missing from the server list, it is
                                    // appended so it can still be shown and selected. For example,
                                    // ["--", A, B] becomes ["--", A, B, J].
                                    routesResponse.Routes.Add(Job.Route);
                                    Routes = routesResponse.Routes;
                                    SelectedRoute = Job.Route;
                                }
                            }
                            else
                            {
                                Routes = routesResponse.Routes;
                                SelectedRoute = null;
                            }
                        }
                        // Equipment is fetched only for a selected route. Otherwise the equipment
                        // list holds just the placeholder, and the equipment and location are
                        // cleared.
                        if (SelectedRoute != null)
                        {
                            await GetEquipmentsByRoute(SelectedRoute.ObjectID);
                        }
                        else
                        {
                            Equipments = tempEquipmentsText;
                            SelectedEquipment = null;
                            SelectedLocation = null;
                        }
                    }
                    else
                    {
                        // An empty route list from the server: only the placeholder is offered,
                        // plus the job's own route when the job has one, which is then selected
                        // and its equipment fetched.
                        if (Job != null && Job.Route != null)
                        {
                            tempRoutesText.Add(Job.Route);
                            Routes = tempRoutesText;
                            SelectedRoute = Job.Route;
                            await GetEquipmentsByRoute(SelectedRoute.ObjectID);
                        }
                        else
                        {
                            Routes = tempRoutesText;
                            Equipments = tempEquipmentsText;
                            SelectedRoute = null;
                            SelectedEquipment = null;
                            SelectedLocation = null;
                        }
                    }
                }
                else
                {
                    // A null response is handled the same way as an empty route list.
                    if (Job != null && Job.Route != null)
                    {
                        tempRoutesText.Add(Job.Route);
                        Routes = tempRoutesText;
                        SelectedRoute = Job.Route;
                        await GetEquipmentsByRoute(SelectedRoute.ObjectID);
                    }
                    else
                    {
                        Routes = tempRoutesText;
                        Equipments = tempEquipmentsText;
                        SelectedRoute = null;
                        SelectedEquipment = null;
                        SelectedLocation = null;
                    }
                }
                // For existing jobs, the history tab opens when the type of service is missing,
                // its CodeName is not "CB", or the job has an acknowledgement time. Only an
                // unacknowledged "CB" job stays on details. CodeName must not be null when
                // TypeOfService is set.
                if (!IsNew)
                {
                    if (Job.TypeOfService == null || !Job.TypeOfService.CodeName.Equals("CB") || Job.AcknowledgementDateTime.HasValue)
                    {
                        // The progress is hidden before the history tab opens, and
                        // needCloseProgress is cleared so the block after the try does not hide it
                        // again.
                        mProgressService.HideProgress();
                        mPlatformService.HideNetworkIndicator();
                        needCloseProgress = false;
                        // Goes through the command. The handler still needs HistoryTabEnabled,
                        // which RefreshUisByJob set in Initialize, and a non-null View.
                        TabWorkAssignmentHistoryClickCommand.Execute();
                    }
                }
            }
            catch (SessionExpiredException)
            {
                // Called without await. Execution then falls through to hide the progress if it is
                // still shown.
                HandleSessionExpiredAsync();
            }
            // Reached after a normal finish or a session-expired exception, unless the history
            // branch already hid the progress.
            if (needCloseProgress)
            {
                mProgressService.HideProgress();
                mPlatformService.HideNetworkIndicator();
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Set by the platform view. Tab handlers skip their work while it is null, but the
        /// tabs-menu handlers call it directly.
        /// </summary>
        public ICreateJobView View { get; set;}
        public JobDetailsViewModel DetailsVm
        {
            get { return mDetailsVm; }
            set
            {
                mDetailsVm = value;
                RaisePropertyChanged(() => DetailsVm);
            }
        }
        public ResolutionViewModel ResolutionVm
        {
            get { return mResolutionVm; }
            set
            {
                mResolutionVm = value;
                RaisePropertyChanged(() => ResolutionVm);
            }
        }
        public TechniciansViewModel TechniciansVm
        {
            get { return mTechniciansVm; }
            set
            {
                mTechniciansVm = value;
                RaisePropertyChanged(() => TechniciansVm);
            }
        }
        public WorkAssignmentHistoryViewModel WorkAssignmentHistoryVm
        {
            get { return mWorkAssignmentHistoryVm; }
            set
            {
                mWorkAssignmentHistoryVm = value;
                RaisePropertyChanged(() => WorkAssignmentHistoryVm);
            }
        }
        public TechnicianTrackingHistoryViewModel TechnicianTrackingHistoryVm
        {
            get { return mTechnicianTrackingHistoryVm; }
            set
            {
                mTechnicianTrackingHistoryVm = value;
                RaisePropertyChanged(() => TechnicianTrackingHistoryVm);
            }
        }
        public ChecklistViewModel ChecklistVm
        {
            get { return mChecklistVm; }
            set
            {
                mChecklistVm = value;
                RaisePropertyChanged(() => ChecklistVm);
            }
        }
        public ChecklistForSafetyViewModel ChecklistForSafetyVm
        {
            get { return mChecklistForSafetyVm; }
            set
            {
                mChecklistForSafetyVm = value;
                RaisePropertyChanged(() => ChecklistForSafetyVm);
            }
        }
        public SignatureViewModel SignatureVm
        {
            get { return mSignatureVm; }
            set
            {
                mSignatureVm = value;
                RaisePropertyChanged(() => SignatureVm);
            }
        }
        public CommentViewModel CommentVm
        {
            get { return mCommentVm; }
            set
            {
                mCommentVm = value;
                RaisePropertyChanged(() => CommentVm);
            }
        }
        public AttachmentViewModel AttachmentVm
        {
            get { return mAttachmentVm; }
            set
            {
                mAttachmentVm = value;
                RaisePropertyChanged(() => AttachmentVm);
            }
        }
        public EquipmentMaintenanceHistoryViewModel EquipmentMaintenanceHistoryVm
        {
            get { return mEquipmentMaintenanceHistoryVm; }
            set
            {
                mEquipmentMaintenanceHistoryVm = value;
                RaisePropertyChanged(() => EquipmentMaintenanceHistoryVm);
            }
        }


        /// <summary>
        /// Assigning the job only raises change notification. Callers run RefreshUisByJob
        /// afterwards to update the buttons and texts.
        /// </summary>
        public Job Job
        {
            get { return mJob; }
            set
            {
                mJob = value;
                RaisePropertyChanged(() => Job);
            }
        }
        /// <summary>
        /// Set from Prepare and cleared by RefreshUisByJob once a saved job exists. Its value
        /// decides whether the route and equipment loaders keep the job's own selection or start
        /// empty.
        /// </summary>
        public bool IsNew
        {
            get { return mIsNew; }
            set
            {
                mIsNew = value;
                RaisePropertyChanged(() => IsNew);
            }
        }
        public string CreatedByText
        {
            get { return mCreatedByText; }
            set
            {
                mCreatedByText = value;
                RaisePropertyChanged(() => CreatedByText);
            }
        }
        public string ModifiedByText
        {
            get { return mModifiedByText; }
            set
            {
                mModifiedByText = value;
                RaisePropertyChanged(() => ModifiedByText);
            }
        }
        public string AssignedUsers
        {
            get { return mAssignedUsers; }
            set
            {
                mAssignedUsers = value;
                RaisePropertyChanged(() => AssignedUsers);
            }
        }
        public string CurrentStatus
        {
            get { return mCurrentStatus; }
            set
            {
                mCurrentStatus = value;
                RaisePropertyChanged(() => CurrentStatus);
            }
        }
        public string TMSCode
        {
            get { return mTMSCode; }
            set
            {
                mTMSCode = value;
                RaisePropertyChanged(() => TMSCode);
            }
        }
        public string ERPPriority
        {
            get { return mERPPriority; }
            set
            {
                mERPPriority = value;
                RaisePropertyChanged(() => ERPPriority);
            }
        }
        public bool HasCameraIcon
        {
            get { return mHasCameraIcon; }
            set
            {
                mHasCameraIcon = value;
                RaisePropertyChanged(() => HasCameraIcon);
            }
        }
        /// <summary>
        /// Bound to the dynamic action buttons. Each button sends its ActionCode to
        /// WorkflowActionButtonClickCommand.
        /// </summary>
        public List<WorkflowAction> WorkflowActions
        {
            get { return mWorkflowActions; }
            set
            {
                mWorkflowActions = value;
                RaisePropertyChanged(() => WorkflowActions);
            }
        }
        /// <summary>
        /// Copied from Job.IsFinalEnd. RefreshUisByJob uses it to keep or drop the SubmitForClosure
        /// action and the approve button.
        /// </summary>
        public bool IsFinalEnd
        {
            get { return mIsFinalEnd; }
            set
            {
                mIsFinalEnd = value;
                RaisePropertyChanged(() => IsFinalEnd);
            }
        }
        public bool HasDraft
        {
            get { return mHasDraft; }
            set
            {
                mHasDraft = value;
                RaisePropertyChanged(() => HasDraft);
            }
        }
        public bool HasSave
        {
            get { return mHasSave; }
            set
            {
                mHasSave = value;
                RaisePropertyChanged(() => HasSave);
            }
        }
        public bool HasCancel
        {
            get { return mHasCancel; }
            set
            {
                mHasCancel = value;
                RaisePropertyChanged(() => HasCancel);
            }
        }
        public bool HasClose
        {
            get { return mHasClose; }
            set
            {
                mHasClose = value;
                RaisePropertyChanged(() => HasClose);
            }
        }
        public bool HasAssignment
        {
            get { return mHasAssignment; }
            set
            {
                mHasAssignment = value;
                RaisePropertyChanged(() => HasAssignment);
            }
        }
        public bool HasExecution
        {
            get { return mHasExecution; }
            set
            {
                mHasExecution = value;
                RaisePropertyChanged(() => HasExecution);
            }
        }
        public bool HasManagerApproval
        {
            get { return mHasManagerApproval; }
            set
            {
                mHasManagerApproval = value;
                RaisePropertyChanged(() => HasManagerApproval);
            }
        }
        public bool HasClosure
        {
            get { return mHasClosure; }
            set
            {
                mHasClosure = value;
                RaisePropertyChanged(() => HasClosure);
            }
        }
        public bool HasApprove
        {
            get { return mHasApprove; }
            set
            {
                mHasApprove = value;
                RaisePropertyChanged(() => HasApprove);
            }
        }
        public bool HasReject
        {
            get { return mHasReject; }
            set
            {
                mHasReject = value;
                RaisePropertyChanged(() => HasReject);
            }
        }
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
        /// Assigning routes also rebuilds RoutesText in the same order. For example, routes named
        /// ["--", "North", ""] give RoutesText ["--", "North"], because entries with a null or
        /// empty name are skipped.
        /// </summary>
        public List<Route> Routes
        {
            get { return mRoutes; }
            set
            {
                mRoutes = value;
                RaisePropertyChanged(() => Routes);
                // The existing observable collection is cleared and refilled rather than replaced,
                // so bindings to it stay attached.
                RoutesText.Clear();
                RoutesText.AddRange(mRoutes.Where((item) => !string.IsNullOrEmpty(item.ObjectName)).Select((item) => item.ObjectName));
                RaisePropertyChanged(() => RoutesText);
            }
        }
        public MvxObservableCollection<string> RoutesText
        {
            get { return mRoutesText; }
            set
            {
                mRoutesText = value;
                RaisePropertyChanged(() => RoutesText);
            }
        }
        /// <summary>
        /// Selecting a route only stores it. Equipment is reloaded by RouteItemClick or LoadData
        /// through GetEquipmentsByRoute.
        /// </summary>
        public Route SelectedRoute
        {
            get { return mSelectedRoute; }
            set
            {
                mSelectedRoute = value;
                RaisePropertyChanged(() => SelectedRoute);
            }
        }
        public List<Equipment> Equipments
        {
            get { return mEquipments; }
            set
            {
                mEquipments = value;
                RaisePropertyChanged(() => Equipments);
            }
        }
        public List<Equipment> SearchedEquipments
        {
            get { return mSearchedEquipments; }
            set
            {
                mSearchedEquipments = value;
                RaisePropertyChanged(() => SearchedEquipments);
            }
        }
        /// <summary>
        /// Search text for the equipment picker. Setting it refilters SearchedEquipments from
        /// Equipments. The match is a case-insensitive substring test against ERPSiteBlockUnit or
        /// ObjectName, with null fields treated as empty. For example, the hint " Pump " becomes
        /// "pump" and matches ObjectName "Main PUMP 2".
        /// </summary>
        public string EquipmentHint
        {
            get { return mEquipmentHint; }
            set
            {
                mEquipmentHint = value;
                if (!string.IsNullOrEmpty(mEquipmentHint))
                {
                    if (mEquipmentHint == null)
                    {
                        mEquipmentHint = "";
                    }
                    // The search text is trimmed and lowered once, then compared with lowered
                    // copies of each field.
                    string searchText = mEquipmentHint.Trim().ToLower();
                    IEnumerable<Equipment> query =
                        from item in Equipments
                        where (item.ERPSiteBlockUnit ?? "").ToLower().Contains(searchText) || (item.ObjectName ?? "").ToLower().Contains(searchText)
                        select item;
                    SearchedEquipments = query.ToList();
                }
                else
                {
                    // An empty or null hint shows every equipment, as a new list holding the same
                    // items as Equipments.
                    SearchedEquipments = new List<Equipment>(Equipments);
                }
            }
        }
        /// <summary>
        /// Selection coming from the dropdown. It updates SelectedEquipment (and through it the
        /// path, site and address texts), marks the details tab's checklist for refresh, and sets
        /// the location from the chosen equipment, or null when none is chosen.
        /// </summary>
        public Equipment DropdownSelectedEquipment
        {
            get { return mDropdownSelectedEquipment; }
            set
            {
                mDropdownSelectedEquipment = value;
                SelectedEquipment = value;
                // Requires DetailsVm, so this setter must not run before Initialize has built the
                // children.
                DetailsVm.mNeedRefreshChecklist = true;
                SelectedLocation = SelectedEquipment != null ? SelectedEquipment.Location : null;
                RaisePropertyChanged(() => DropdownSelectedEquipment);
            }
        }
        /// <summary>
        /// Setting equipment also derives the three display texts. A null equipment shows "--" in
        /// all of them. A null ERPSiteBlockUnit shows "--", but a null FullPath or LocationAddress
        /// is passed through as null.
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
                RaisePropertyChanged(() => SelectedEquipment);
            }
        }
        public AppLocation SelectedLocation
        {
            get { return mSelectedLocation; }
            set
            {
                mSelectedLocation = value;
                RaisePropertyChanged(() => SelectedLocation);
            }
        }
        public string LocationText
        {
            get { return mLocationText; }
            set
            {
                mLocationText = value;
                RaisePropertyChanged(() => LocationText);
            }
        }
        public string EquipmentPathText
        {
            get { return mEquipmentPathText; }
            set
            {
                mEquipmentPathText = value;
                RaisePropertyChanged(() => EquipmentPathText);
            }
        }
        public string ERPTicketID
        {
            get { return mERPTicketID; }
            set
            {
                mERPTicketID = value;
                RaisePropertyChanged(() => ERPTicketID);
            }
        }
        public string SiteBlockUnit
        {
            get { return mSiteBlockUnit; }
            set
            {
                mSiteBlockUnit = value;
                RaisePropertyChanged(() => SiteBlockUnit);
            }
        }
        public string ERPStatus
        {
            get { return mERPStatus; }
            set
            {
                mERPStatus = value;
                RaisePropertyChanged(() => ERPStatus);
            }
        }

        /// <summary>
        /// Maps a tab index to its handler: 0 details, 1 resolution, 2 technicians, 3 work
        /// assignment history, 4 technician tracking, 5 checklist, 6 safety checklist, 7 signature,
        /// 8 comment, 9 attachment, 10 equipment maintenance history. Any other value, such as 11
        /// or -1, opens attachments. The index is stored even when the handler does nothing because
        /// that tab is disabled or already shown.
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
                    case 6:
                        TabChecklistForSafetyClick();
                        break;
                    case 7:
                        TabSignaturetClick();
                        break;
                    case 8:
                        TabCommentClick();
                        break;
                    case 9:
                        TabAttachmentClick();
                        break;
                    case 10:
                        TabEquipmentMaintenanceHistoryClick();
                        break;
                    default:
                        TabAttachmentClick();
                        break;
                }
                RaisePropertyChanged(() => PageCurrent);
            }
        }
        /// <summary>
        /// One flag per tab marks the visible tab. SaveClick, SubmitActionAsync and
        /// ManagerApprovalClick test them in a fixed order to decide which child to save or reload.
        /// </summary>
        public bool HasDetails
        {
            get { return mHasDetails; }
            set
            {
                mHasDetails = value;
                RaisePropertyChanged(() => HasDetails);
            }
        }
        public bool HasResolution
        {
            get { return mHasResolution; }
            set
            {
                mHasResolution = value;
                RaisePropertyChanged(() => HasResolution);
            }
        }
        public bool HasTechnicians
        {
            get { return mHasTechnicians; }
            set
            {
                mHasTechnicians = value;
                RaisePropertyChanged(() => HasTechnicians);
            }
        }
        public bool HasWorkAssignmentHistory
        {
            get { return mHasWorkAssignmentHistory; }
            set
            {
                mHasWorkAssignmentHistory = value;
                RaisePropertyChanged(() => HasWorkAssignmentHistory);
            }
        }
        public bool HasTechnicianTrackingHistory
        {
            get { return mHasTechnicianTrackingHistory; }
            set
            {
                mHasTechnicianTrackingHistory = value;
                RaisePropertyChanged(() => HasTechnicianTrackingHistory);
            }
        }
        public bool HasChecklist
        {
            get { return mHasChecklist; }
            set
            {
                mHasChecklist = value;
                RaisePropertyChanged(() => HasChecklist);
            }
        }
        public bool HasChecklistForSafety
        {
            get { return mHasChecklistForSafety; }
            set
            {
                mHasChecklistForSafety = value;
                RaisePropertyChanged(() => HasChecklistForSafety);
            }
        }
        public bool HasSignature
        {
            get { return mHasSignature; }
            set
            {
                mHasSignature = value;
                RaisePropertyChanged(() => HasSignature);
            }
        }
        public bool HasComment
        {
            get { return mHasComment; }
            set
            {
                mHasComment = value;
                RaisePropertyChanged(() => HasComment);
            }
        }
        public bool HasAttachment
        {
            get { return mHasAttachment; }
            set
            {
                mHasAttachment = value;
                RaisePropertyChanged(() => HasAttachment);
            }
        }
        public bool HasEquipmentMaintenanceHistory
        {
            get { return mHasEquipmentMaintenanceHistory; }
            set
            {
                mHasEquipmentMaintenanceHistory = value;
                RaisePropertyChanged(() => HasEquipmentMaintenanceHistory);
            }
        }
        /// <summary>
        /// Tab availability. All are false for a new job, and RefreshUisByJob sets them all true.
        /// Details has no such flag and is always available.
        /// </summary>
        public bool ResolutionTabEnabled
        {
            get { return mResolutionTabEnabled; }
            set
            {
                mResolutionTabEnabled = value;
                RaisePropertyChanged(() => ResolutionTabEnabled);
            }
        }
        public bool TechniciansTabEnabled
        {
            get { return mTechniciansTabEnabled; }
            set
            {
                mTechniciansTabEnabled = value;
                RaisePropertyChanged(() => TechniciansTabEnabled);
            }
        }
        public bool HistoryTabEnabled
        {
            get { return mHistoryTabEnabled; }
            set
            {
                mHistoryTabEnabled = value;
                RaisePropertyChanged(() => HistoryTabEnabled);
            }
        }
        public bool TechnicianTrackingHistoryTabEnabled
        {
            get { return mTechnicianTrackingHistoryTabEnabled; }
            set
            {
                mTechnicianTrackingHistoryTabEnabled = value;
                RaisePropertyChanged(() => TechnicianTrackingHistoryTabEnabled);
            }
        }
        public bool ChecklistTabEnabled
        {
            get { return mChecklistTabEnabled; }
            set
            {
                mChecklistTabEnabled = value;
                RaisePropertyChanged(() => ChecklistTabEnabled);
            }
        }
        public bool ChecklistForSafetyTabEnabled
        {
            get { return mChecklistForSafetyTabEnabled; }
            set
            {
                mChecklistForSafetyTabEnabled = value;
                RaisePropertyChanged(() => ChecklistForSafetyTabEnabled);
            }
        }
        public bool SignatureTabEnabled
        {
            get { return mSignatureTabEnabled; }
            set
            {
                mSignatureTabEnabled = value;
                RaisePropertyChanged(() => SignatureTabEnabled);
            }
        }
        public bool CommentTabEnabled
        {
            get { return mCommentTabEnabled; }
            set
            {
                mCommentTabEnabled = value;
                RaisePropertyChanged(() => CommentTabEnabled);
            }
        }
        public bool AttachmentsTabEnabled
        {
            get { return mAttachmentsTabEnabled; }
            set
            {
                mAttachmentsTabEnabled = value;
                RaisePropertyChanged(() => AttachmentsTabEnabled);
            }
        }
        public bool EquipmentMaintenanceHistoryEnabled
        {
            get { return mEquipmentMaintenanceHistoryEnabled; }
            set
            {
                mEquipmentMaintenanceHistoryEnabled = value;
                RaisePropertyChanged(() => EquipmentMaintenanceHistoryEnabled);
            }
        }

        public MvxCommand ShowTabAllsMenuClickCommand
        {
            get
            {
                return mShowTabAllsMenuClickCommand ?? (mShowTabAllsMenuClickCommand = new MvxCommand(ShowTabAllsMenuClick));
            }
        }
        /// <summary>
        /// Calls View with no null check, so View must be set before this command runs.
        /// </summary>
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
        /// Opens attachments and starts an upload, unless attachments is already the visible tab or
        /// is disabled.
        /// </summary>
        private void CameraClick()
        {
            if (!HasAttachment && AttachmentsTabEnabled)
            {
                GoToAttachment();
            }
        }
        /// <summary>
        /// Switches to the attachments tab, waits for its data and then for another 500 ms, and
        /// only then fires the upload command. Nothing happens while View is null.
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
                await AttachmentVm.GetDataAsync();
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
        /// Runs a server-defined workflow action. For "SubmitForClosure" it first checks the
        /// mandatory checklist items by type of service. It then shows the progress, requires a Job
        /// Done value for private "CB" jobs, saves details when they are visible and editable, and
        /// finally submits the action.
        /// </summary>
        private async void WorkflowActionButtonClick(string actionCode)
        {
            // Only closure submissions are validated here. Every other action code goes straight
            // to the progress and save steps below.
            if (actionCode.Equals("SubmitForClosure"))
            {
                if (Job.TypeOfService != null)
                {
                    // Jobs whose type of service is one of these codes must have a work checklist
                    // with all mandatory items answered before closure. The two arrays are checked
                    // together.
                    string[] typesOfService4 = { "BCA", "AT", "FLT", "NLT" };
                    string[] typesOfService5 = { "RS" };

                    if (typesOfService4.Contains(Job.TypeOfService.CodeName) || typesOfService5.Contains(Job.TypeOfService.CodeName))
                    {
                        // A missing checklist blocks closure at once: a message is shown, the
                        // checklist tab opens, and nothing is submitted.
                        if (Job.CheckList == null)
                        {
                            mMessageboxService.Show("", "You need to complete checklist for work before closing job.");
                            TabChecklistClickCommand.Execute();
                            return;
                        }
                        else
                        {
                            if (Job.CheckList.CheckListItems != null)
                            {
                                foreach (var item in Job.CheckList.CheckListItems)
                                {
                                    // Only items with IsMandatoryField equal to 1 are checked. A
                                    // null value or any other number skips the item.
                                    if (item.IsMandatoryField != null && item.IsMandatoryField.Value == 1)
                                    {
                                        // A null item type becomes 5, which lands in the default
                                        // case and passes. Types 0 to 2 need at least one selected
                                        // response, and types 3 and 4 need non-empty remarks. For
                                        // example, a mandatory type-1 item with no
                                        // SelectedResponses stops the loop at that item.
                                        int checkListType = item.CheckListType == null ? 5 : item.CheckListType.Value;
                                        switch (checkListType)
                                        {
                                            case 0:
                                            case 1:
                                            case 2:
                                                if (item.Response == null || item.Response.SelectedResponses == null || item.Response.SelectedResponses.Count == 0)
                                                {
                                                    mMessageboxService.Show("", "You need to complete checklist for work before closing job.");
                                                    TabChecklistClickCommand.Execute();
                                                    return;
                                                }
                                                break;
                                            case 3:
                                            case 4:
                                                if (item.Response == null || string.IsNullOrEmpty(item.Response.Remarks))
                                                {
                                                    mMessageboxService.Show("", "You need to complete checklist for work before closing job.");
                                                    TabChecklistClickCommand.Execute();
                                                    return;
                                                }
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // "SQA" jobs need the safety checklist instead. The same per-type rules apply,
                    // and failures open the safety checklist tab.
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
                                    if (item.IsMandatoryField != null && item.IsMandatoryField.Value == 1)
                                    {
                                        int checkListType = item.CheckListType == null ? 5 : item.CheckListType.Value;
                                        switch (checkListType)
                                        {
                                            case 0:
                                            case 1:
                                            case 2:
                                                if (item.Response == null || item.Response.SelectedResponses == null || item.Response.SelectedResponses.Count == 0)
                                                {
                                                    mMessageboxService.Show("", "You need to complete checklist for safety before closing job.");
                                                    TabChecklistForSafetyClickCommand.Execute();
                                                    return;
                                                }
                                                break;
                                            case 3:
                                            case 4:
                                                if (item.Response == null || string.IsNullOrEmpty(item.Response.Remarks))
                                                {
                                                    mMessageboxService.Show("", "You need to complete checklist for safety before closing job.");
                                                    TabChecklistForSafetyClickCommand.Execute();
                                                    return;
                                                }
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The network indicator is shown before ShowProgress is asked.
            mPlatformService.ShowNetworkIndicator();

            if (!mProgressService.ShowProgress())
            {
                return;
            }

            // Private "CB" jobs with no JobDone on the job take the value from the checklist tab.
            // It is saved through UpdateFeedback when present. When it is empty, a toast is shown,
            // the checklist tab opens, and the method unwinds its progress and returns.
            if (actionCode.Equals("SubmitForClosure") && string.IsNullOrEmpty(Job.JobDone) && Job.TypeOfService != null && Job.TypeOfService.CodeName.Equals("CB") && Job.Equipment != null && Job.Equipment.ERPOrganization != null && Job.Equipment.ERPOrganization.Equals("Private"))
            {
                if (!string.IsNullOrEmpty(ChecklistVm.JobDone))
                {
                    await ChecklistVm.UpdateFeedback(false);
                }
                else
                {
                    mMessageboxService.ShowToast("Job Done is required", 1500);
                    TabChecklistClickCommand.Execute();
                    mPlatformService.HideNetworkIndicator();
                    mProgressService.HideProgress();
                    return;
                }
            }

            // Pending detail edits are saved before the action is sent. A failed save stops the
            // action, so the server never receives a transition based on unsaved details.
            if (HasDetails && DetailsVm.IsEditable)
            {
                if (!await DetailsVm.UpdateJobAsync(false))
                {
                    mPlatformService.HideNetworkIndicator();
                    mProgressService.HideProgress();
                    return;
                }
            }

            // hasProgress is false because this method already owns the progress and indicator and
            // hides them afterwards.
            await SubmitActionAsync(actionCode, false);

            mPlatformService.HideNetworkIndicator();
            mProgressService.HideProgress();
        }
        public MvxCommand DraftClickCommand
        {
            get
            {
                return mDraftClickCommand ?? (mDraftClickCommand = new MvxCommand(DraftClick));
            }
        }
        /// <summary>
        /// Saving a draft is left to the details child view model.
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
        /// Saves only the visible tab, checked in this order. Other tabs have no save step here.
        /// The save calls are started but not awaited.
        /// </summary>
        private void SaveClick()
        {
            if (HasDetails)
            {
                DetailsVm.UpdateJobAsync();
            }
            else if (HasResolution)
            {
                ResolutionVm.UpdateJobAsync();
            }
            else if (HasSignature)
            {
                SignatureVm.UpdateJobAsync();
            }
            else if (HasChecklist)
            {
                ChecklistVm.SaveChecklistAsync();
            }
            else if (HasChecklistForSafety)
            {
                ChecklistForSafetyVm.SaveChecklistAsync();
            }
        }
        public MvxCommand CancelClickCommand
        {
            get
            {
                return mCancelClickCommand ?? (mCancelClickCommand = new MvxCommand(CancelClick));
            }
        }
        /// <summary>
        /// This and the following button handlers map a fixed button to an action code and start
        /// SubmitActionAsync without awaiting it. SubmitActionAsync manages its own progress.
        /// </summary>
        private void CancelClick()
        {
            SubmitActionAsync("Cancel");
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
            SubmitActionAsync("Close");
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
            SubmitActionAsync("SubmitForAssignment");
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
            SubmitActionAsync("SubmitForExecution");
        }
        public MvxCommand ManagerApprovalClickCommand
        {
            get
            {
                return mManagerApprovalClickCommand ?? (mManagerApprovalClickCommand = new MvxCommand(ManagerApprovalClick));
            }
        }
        /// <summary>
        /// For a new job, the draft is created first and then sent straight to manager approval.
        /// For an existing job, the plain action is submitted.
        /// </summary>
        private async void ManagerApprovalClick()
        {
            if (IsNew)
            {
                mPlatformService.ShowNetworkIndicator();

                if (!mProgressService.ShowProgress())
                {
                    return;
                }
                // A null result (the draft was not created) skips the submit and goes on to hide
                // the progress.
                Job rs = await DetailsVm.CreateJobWithoutProgress();
                if (rs != null)
                {
                    try
                    {
                        // If the action call returns no job, the created draft is kept and
                        // published instead, and the toast reports a draft save rather than a
                        // submit.
                        Job job = await mApiService.SubmitJobAction(rs.ObjectID, "SubmitForManagerApproval");
                        if (job != null)
                        {
                            // Other screens subscribed to UpdateDataMessage are told about the
                            // job. HasProgress is false because this screen is already showing
                            // progress.
                            Mvx.Resolve<IMvxMessenger>().Publish(new UpdateDataMessage<Job>(this, UpdateType.Refresh, job) { HasProgress = false });
                            Job = job;
                            // RefreshUisByJob clears IsNew, enables the tabs and rebuilds the
                            // buttons from the server's job before the visible tab is reloaded.
                            RefreshUisByJob();
                        }
                        else
                        {
                            Mvx.Resolve<IMvxMessenger>().Publish(new UpdateDataMessage<Job>(this, UpdateType.Refresh, rs) { HasProgress = false });
                            Job = rs;
                            RefreshUisByJob();
                        }
                        // Only the visible tab is reloaded, chosen by the first Has* flag that is
                        // true in this order.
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
                        if (job != null)
                        {
                            Mvx.Resolve<IMessageboxService>().ShowToast("Submit!", 1500);
                        }
                        else
                        {
                            Mvx.Resolve<IMessageboxService>().ShowToast("Saved as draft!", 1500);
                        }
                    }
                    catch (SessionExpiredException)
                    {
                        HandleSessionExpiredAsync();
                    }
                }
                mPlatformService.HideNetworkIndicator();
                mProgressService.HideProgress();
            }
            else
            {
                SubmitActionAsync("SubmitForManagerApproval");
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
        /// Checks the checklists before closure, then submits "SubmitForClosure". Its service-type
        /// rules differ from the generic workflow button: here a private "CB" job and "DC" also
        /// need the work checklist. Nothing happens when Job is null.
        /// </summary>
        private void ClosureClick()
        {
            if (Job == null)
            {
                return;
            }
            if (Job.TypeOfService != null)
            {
                string[] typesOfService1 = { "BCA", "AT", "FLT", "NLT" };
                string[] typesOfService2 = { "DC", "RS" };

                // True when the job is "CB" with private equipment, or its CodeName is in either
                // array. In that case the work checklist and its mandatory items must be complete.
                if ((Job.TypeOfService.CodeName.Equals("CB") && Job.Equipment != null && Job.Equipment.ERPOrganization != null && Job.Equipment.ERPOrganization.Equals("Private")) || typesOfService1.Contains(Job.TypeOfService.CodeName) || typesOfService2.Contains(Job.TypeOfService.CodeName) )
                {
                    if (Job.CheckList == null)
                    {
                        mMessageboxService.Show("", "You need to complete checklist for work before closing job.");
                        TabChecklistClickCommand.Execute();
                        return;
                    }
                    else
                    {
                        if (Job.CheckList.CheckListItems != null)
                        {
                            foreach (var item in Job.CheckList.CheckListItems)
                            {
                                // Same item rules as the workflow path: mandatory means
                                // IsMandatoryField is 1, a null type falls to 5 and passes, types
                                // 0 to 2 need selections, and types 3 and 4 need remarks.
                                if (item.IsMandatoryField != null && item.IsMandatoryField.Value == 1)
                                {
                                    int checkListType = item.CheckListType == null ? 5 : item.CheckListType.Value;
                                    switch (checkListType)
                                    {
                                        case 0:
                                        case 1:
                                        case 2:
                                            if (item.Response == null || item.Response.SelectedResponses == null || item.Response.SelectedResponses.Count == 0)
                                            {
                                                mMessageboxService.Show("", "You need to complete checklist for work before closing job.");
                                                TabChecklistClickCommand.Execute();
                                                return;
                                            }
                                            break;
                                        case 3:
                                        case 4:
                                            if (item.Response == null || string.IsNullOrEmpty(item.Response.Remarks))
                                            {
                                                mMessageboxService.Show("", "You need to complete checklist for work before closing job.");
                                                TabChecklistClickCommand.Execute();
                                                return;
                                            }
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }

                // "SQA" jobs are checked against the safety checklist, and a failure opens that
                // tab.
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
                                if (item.IsMandatoryField != null && item.IsMandatoryField.Value == 1)
                                {
                                    int checkListType = item.CheckListType == null ? 5 : item.CheckListType.Value;
                                    switch (checkListType)
                                    {
                                        case 0:
                                        case 1:
                                        case 2:
                                            if (item.Response == null || item.Response.SelectedResponses == null || item.Response.SelectedResponses.Count == 0)
                                            {
                                                mMessageboxService.Show("", "You need to complete checklist for safety before closing job.");
                                                TabChecklistForSafetyClickCommand.Execute();
                                                return;
                                            }
                                            break;
                                        case 3:
                                        case 4:
                                            if (item.Response == null || string.IsNullOrEmpty(item.Response.Remarks))
                                            {
                                                mMessageboxService.Show("", "You need to complete checklist for safety before closing job.");
                                                TabChecklistForSafetyClickCommand.Execute();
                                                return;
                                            }
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Reached only when every applicable check passed, or when the job has no type of
            // service.
            SubmitActionAsync("SubmitForClosure");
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
            SubmitActionAsync("ManagerApprove");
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
            SubmitActionAsync("WorkReject");
        }
        public MvxCommand DeleteClickCommand
        {
            get
            {
                return mDeleteClickCommand ?? (mDeleteClickCommand = new MvxCommand(DeleteClick));
            }
        }
        /// <summary>
        /// Deletes the job on the server and closes the screen on success. A null job or a lost
        /// connection stops it before any progress is shown.
        /// </summary>
        private async void DeleteClick()
        {
            if (Job == null)
            {
                return;
            }
            if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }
            mPlatformService.ShowNetworkIndicator();

            if (!mProgressService.ShowProgress())
            {
                return;
            }

            try
            {
                // Success means a non-null response with Status 1. Any other result leaves the
                // screen open and shows no message.
                BaseResponse rs = await mApiService.DeleteJob(Job.ObjectID);

                if (rs != null && rs.Status == 1)
                {
                    // The refresh message carries no job and has HasProgress set to true, unlike
                    // the job-specific refreshes elsewhere.
                    Mvx.Resolve<IMvxMessenger>().Publish(new UpdateDataMessage<Job>(this, UpdateType.Refresh) { HasProgress = true});
                    Mvx.Resolve<IMessageboxService>().ShowToast("Deleted!", 1500);
                    // The screen is closed only after the refresh has been published and the toast
                    // shown.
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
        /// Each tab handler follows the same steps: it does nothing when the tab is already visible
        /// or View is null, clears every tab flag, sets its own, moves the view, starts loading the
        /// child's data and hides the tabs menu. Details has no enabled flag, so it can always be
        /// opened.
        /// </summary>
        private void TabDetailsClick()
        {
            if (!HasDetails)
            {
                if (View != null)
                {
                    SelectNoTab();
                    HasCameraIcon = true;
                    HasDetails = true;
                    View.GoToTab(TabType.Details);
                    // The reload is started without awaiting it, so the menu hides while the data
                    // is still loading.
                    mDetailsVm.GetDataAsync(true);
                    View.HideTabAllsMenu();
                }
            }
        }
        public MvxCommand TabResolutionClickCommand
        {
            get
            {
                return mTabResolutionClickCommand ?? (mTabResolutionClickCommand = new MvxCommand(TabResolutionClick));
            }
        }
        private void TabResolutionClick()
        {
            // Besides the already-visible check, a tab also needs its enabled flag, which only
            // RefreshUisByJob sets.
            if (!HasResolution && ResolutionTabEnabled)
            {
                if (View != null)
                {
                    SelectNoTab();
                    HasResolution = true;
                    HasCameraIcon = true;
                    View.GoToTab(TabType.Resolution);
                    ResolutionVm.GetDataAsync(true);
                    View.HideTabAllsMenu();
                }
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
            if (!HasTechnicians && TechniciansTabEnabled)
            {
                if (View != null)
                {
                    SelectNoTab();
                    HasTechnicians = true;
                    HasCameraIcon = true;
                    View.GoToTab(TabType.Technicians);
                    TechniciansVm.GetDataAsync(true);
                    View.HideTabAllsMenu();
                }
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
            TabWorkAssignmentHistoryClickAsync();
        }
        /// <summary>
        /// An awaitable version of the history tab switch. Unlike most tabs, it hides the menu
        /// before waiting for the data, so callers can await the load.
        /// </summary>
        public async Task TabWorkAssignmentHistoryClickAsync()
        {
            if (!HasWorkAssignmentHistory && HistoryTabEnabled)
            {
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
        }
        public MvxCommand TabTechnicianTrackingHistoryClickCommand
        {
            get
            {
                return mTabTechnicianTrackingHistoryClickCommand ?? (mTabTechnicianTrackingHistoryClickCommand = new MvxCommand(TabTechnicianTrackingHistoryClick));
            }
        }
        /// <summary>
        /// async void, so the data load finishes after the command has returned.
        /// </summary>
        private async void TabTechnicianTrackingHistoryClick()
        {
            if (!HasTechnicianTrackingHistory && TechnicianTrackingHistoryTabEnabled)
            {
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
            if (!HasChecklist && ChecklistTabEnabled)
            {
                if (View != null)
                {
                    SelectNoTab();
                    HasChecklist = true;
                    HasCameraIcon = true;
                    View.GoToTab(TabType.Checklist);
                    // The checklist children are loaded with no arguments, unlike the other tabs,
                    // which pass true.
                    ChecklistVm.GetDataAsync();
                    View.HideTabAllsMenu();
                }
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
            if (!HasChecklistForSafety && ChecklistForSafetyTabEnabled)
            {
                if (View != null)
                {
                    SelectNoTab();
                    HasChecklistForSafety = true;
                    HasCameraIcon = true;
                    View.GoToTab(TabType.ChecklistForSafety);
                    ChecklistForSafetyVm.GetDataAsync();
                    View.HideTabAllsMenu();
                }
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
        /// Signature tab switch. The command property above points to this method under this name.
        /// </summary>
        private void TabSignaturetClick()
        {
            if (!HasSignature && SignatureTabEnabled)
            {
                if (View != null)
                {
                    SelectNoTab();
                    HasCameraIcon = true;
                    HasSignature = true;
                    View.GoToTab(TabType.Signature);
                    SignatureVm.GetDataAsync(true);
                    View.HideTabAllsMenu();
                }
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
            if (!HasComment && CommentTabEnabled)
            {
                if (View != null)
                {
                    SelectNoTab();
                    HasComment = true;
                    HasCameraIcon = true;
                    View.GoToTab(TabType.Comment);
                    CommentVm.GetDataAsync(true);
                    View.HideTabAllsMenu();
                }
            }
        }
        public MvxCommand TabAttachmentClickCommand
        {
            get
            {
                return mTabAttachmentClickCommand ?? (mTabAttachmentClickCommand = new MvxCommand(TabAttachmentClick));
            }
        }
        private void TabAttachmentClick()
        {
            if (!HasAttachment && AttachmentsTabEnabled)
            {
                if (View != null)
                {
                    SelectNoTab();
                    HasAttachment = true;
                    // The attachments tab hides the camera icon, because the attachments tab
                    // itself offers the upload.
                    HasCameraIcon = false;
                    View.GoToTab(TabType.Attachment);
                    AttachmentVm.GetDataAsync();
                    View.HideTabAllsMenu();
                }
            }
        }
        public MvxCommand TabEquipmentMaintenanceHistoryClickCommand
        {
            get
            {
                return mTabEquipmentMaintenanceHistoryClickCommand ?? (mTabEquipmentMaintenanceHistoryClickCommand = new MvxCommand(TabEquipmentMaintenanceHistoryClick));
            }
        }
        private void TabEquipmentMaintenanceHistoryClick()
        {
            if (!HasEquipmentMaintenanceHistory && EquipmentMaintenanceHistoryEnabled)
            {
                if (View != null)
                {
                    // This tab leaves HasCameraIcon as it was.
                    SelectNoTab();
                    HasEquipmentMaintenanceHistory = true;
                    View.GoToTab(TabType.EquipmentMaintenanceHistory);
                    EquipmentMaintenanceHistoryVm.GetDataAsync(true);
                    View.HideTabAllsMenu();
                }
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
        /// Handles a route picked by name. "--" clears the equipment list, the route, the equipment
        /// and the location. Any other name selects the first route with that name and fetches its
        /// equipment under a progress indicator.
        /// </summary>
        private async void RouteItemClick(string routeName)
        {
            // On iOS the first callback is dropped without changing the selection.
            if (isFirstRouteLoading && mPlatformService.OS == DevicePlatform.IOS)
            {
                isFirstRouteLoading = false;
                return;
            }
            if (routeName.Equals("--"))
            {
                // An empty list is used here, not the "--" placeholder list that LoadData builds.
                List<Equipment> list = new List<Equipment>();
                Equipments = list;
                SelectedRoute = null;
                SelectedEquipment = null;
                SelectedLocation = null;
                return;
            }

            // Looks up the name in RoutesText and uses that position to index Routes. This works
            // only while the two lists line up item for item. With duplicate names, the first
            // match wins.
            int index = RoutesText.IndexOf(routeName);
            SelectedRoute = Routes[index];

            // The route is already selected at this point, so a refused progress leaves the new
            // route with the old equipment list.
            if (!mProgressService.ShowProgress())
            {
                return;
            }
            mPlatformService.ShowNetworkIndicator();
            await GetEquipmentsByRoute(SelectedRoute.ObjectID);
            mProgressService.HideProgress();
            mPlatformService.HideNetworkIndicator();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Creates each tab's child view model through the MvvmCross loader, with no saved state.
        /// Each child gets ParentVm before its InitData is called, and this order is kept for all
        /// eleven children.
        /// </summary>
        private void InitChildVMs()
        {
            IMvxViewModelLoader viewModelLoader = Mvx.Resolve<IMvxViewModelLoader>();
            // The as cast gives null if the loader returns a different type. The next line assumes
            // it does not.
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
        /// Clears all eleven tab flags. Callers set exactly one flag afterwards, so the Has* checks
        /// elsewhere see a single visible tab.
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
        /// Loads the equipment for a route and picks the selection the same way LoadData picks a
        /// route, matching the job's equipment by ObjectID. No placeholder is added, so an empty or
        /// null response leaves an empty list. The location always follows the selected equipment.
        /// </summary>
        private async Task GetEquipmentsByRoute(string routeId)
        {
            try
            {
                EquipmentsReponse response = await mApiService.GetEquipments(routeId);
                List<Equipment> tempEquipmentsText = new List<Equipment>();
                if (response != null)
                {
                    if (response.ListEquipment != null && response.ListEquipment.Count > 0)
                    {
                        // A new job starts with no equipment selected.
                        if (IsNew)
                        {
                            Equipments = response.ListEquipment;
                            SelectedEquipment = null;
                        }
                        else if (Job != null)
                        {
                            if (Job.Equipment != null)
                            {
                                // Match by ObjectID. For example, with [E1, E2] and a job
                                // equipment whose ID equals E2's, index 1 selects the server's E2
                                // object.
                                List<string> objectIds = response.ListEquipment.Select(item => item.ObjectID).ToList();
                                int index = objectIds.IndexOf(Job.Equipment.ObjectID);
                                if (index >= 0)
                                {
                                    Equipments = response.ListEquipment;
                                    SelectedEquipment = Equipments[index];
                                }
                                else
                                {
                                    // Equipment not returned for this route is appended so the
                                    // job's current equipment can still be shown. For example,
                                    // [E1, E2] becomes [E1, E2, J].
                                    response.ListEquipment.Add(Job.Equipment);
                                    Equipments = response.ListEquipment;
                                    SelectedEquipment = Job.Equipment;
                                }
                            }
                            else
                            {
                                Equipments = response.ListEquipment;
                                SelectedEquipment = null;
                            }
                        }
                        // The location is taken from the selected equipment, or cleared when
                        // nothing is selected.
                        if (SelectedEquipment != null)
                        {
                            SelectedLocation = SelectedEquipment.Location;
                        }
                        else
                        {
                            SelectedLocation = null;
                        }
                    }
                    else
                    {
                        Equipments = tempEquipmentsText;
                        SelectedEquipment = null;
                        SelectedLocation = null;
                    }
                }
                else
                {
                    Equipments = tempEquipmentsText;
                    SelectedEquipment = null;
                    SelectedLocation = null;
                }
            }
            catch (SessionExpiredException)
            {
                // Not awaited. A session-expired error leaves the equipment lists as they were.
                HandleSessionExpiredAsync();
            }
        }

        /// <summary>
        /// Sends one workflow action for the current job and applies the server's answer. When
        /// hasProgress is true it shows and hides its own progress. Callers that already show
        /// progress pass false.
        /// </summary>
        private async Task SubmitActionAsync(string action, bool hasProgress = true)
        {
            if (Job == null)
            {
                return;
            }
            // The connectivity check comes first, so an offline device gets a toast and no
            // progress is shown.
            if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }

            if (hasProgress)
            {
                mPlatformService.ShowNetworkIndicator();

                if (!mProgressService.ShowProgress())
                {
                    return;
                }
            }

            try
            {
                // A null job from the server leaves the screen unchanged and shows no toast.
                Job job = await mApiService.SubmitJobAction(Job.ObjectID, action);
                if (job != null)
                {
                    // Listeners are notified first. Then the job is replaced and RefreshUisByJob
                    // re-derives the buttons and tab flags before the visible tab reloads.
                    Mvx.Resolve<IMvxMessenger>().Publish(new UpdateDataMessage<Job>(this, UpdateType.Refresh, job) { HasProgress = false });
                    Job = job;
                    RefreshUisByJob();
                    // Reloads the visible tab, found by the first true Has* flag in this order.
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
                    Mvx.Resolve<IMessageboxService>().ShowToast("Updated!", 1500);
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
        /// Rebuilds every job-dependent part of the UI from Job. It marks the screen as editing a
        /// saved job, enables all tabs, clears every action button, and then turns buttons back on
        /// from the job's workflow actions. Job must not be null.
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

            // Null nullable flags count as false.
            HasDelete = Job.IsDeletable.GetValueOrDefault();
            IsFinalEnd = Job.IsFinalEnd.GetValueOrDefault();
            if (Job.CurrentActivity != null && Job.CurrentActivity.WorkflowActions != null)
            {
                // While the job is not at its final step, the first SubmitForClosure action is
                // taken out of the job's own action list. For example, with IsFinalEnd false,
                // [SubmitForAssignment, SubmitForClosure] becomes [SubmitForAssignment].
                if (!IsFinalEnd)
                {
                    if (Job.CurrentActivity.WorkflowActions.Any((item) => item.ActionCode.Equals("SubmitForClosure")))
                    {
                        WorkflowAction toBeRemove = Job.CurrentActivity.WorkflowActions.First((item) => item.ActionCode.Equals("SubmitForClosure"));
                        Job.CurrentActivity.WorkflowActions.Remove(toBeRemove);
                    }
                }
                WorkflowActions = Job.CurrentActivity.WorkflowActions;
                // The job counts as urgent only when IsStateADhocUrgent is 1 and the type of
                // work's CodeName is "TOWRepair". A null CodeName compares as empty and counts as
                // not urgent.
                bool isUrgent = Job.IsStateADhocUrgent == 1 && Job.TypeOfWork != null && (Job.TypeOfWork.CodeName ?? "").Equals("TOWRepair");
                // isFirstLoad is true, so any list changes made here do not set mNeedUpdateJob.
                RefreshButtons(isUrgent, true);
                // Runs over the list after RefreshButtons has edited it. Urgent jobs show manager
                // approval instead of assignment. The approve button also needs IsFinalEnd. The
                // SubmitForApproval entry added by RefreshButtons matches no case, so it gets no
                // fixed button.
                foreach (WorkflowAction item in Job.CurrentActivity.WorkflowActions)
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
                            if (Job.IsFinalEnd.GetValueOrDefault())
                            {
                                HasApprove = true;
                            }
                            break;
                        case "WorkReject":
                            HasReject = true;
                            break;
                        case "Close":
                            HasClose = true;
                            break;
                        default:
                            break;
                    }
                }
            }
            else
            {
                // An empty list keeps WorkflowActions non-null for the count below and for
                // bindings.
                WorkflowActions = new List<WorkflowAction>();
            }

            // Builds a comma-separated list of technician names. For example, "Ana" and "Bo" give
            // "Ana, Bo, ", and the last two characters are then cut off to give "Ana, Bo". With no
            // technicians the text becomes "--".
            string technicianNames = "";
            int count = WorkflowActions.Count;
            Mvx.Trace(count.ToString() ?? "");
            if (Job.Technicians != null && Job.Technicians.Count > 0)
            {
                foreach (var item in Job.Technicians)
                {
                    technicianNames = technicianNames + item.TechnicianName + ", ";
                }
                technicianNames = technicianNames.Substring(0, technicianNames.Length - 2);
            }
            if (string.IsNullOrEmpty(technicianNames))
            {
                technicianNames = "--";
            }
            // Formats "user on date". Either part falls back to "--", so a job with neither value
            // shows "-- on --".
            CreatedByText = string.Format("{0} on {1}", Job.CreatedUser ?? "--", !Job.CreatedDateTime.HasValue ? "--" : DateHelper.ToDateTimeString(Job.CreatedDateTime));
            ModifiedByText = string.Format("{0} on {1}", Job.ModifiedUser ?? "--", !Job.ModifiedDateTime.HasValue ? "--" : DateHelper.ToDateTimeString(Job.ModifiedDateTime));
            // Copied as it is, with no "--" fallback, unlike the other header texts.
            AssignedUsers = Job.AssignedUsersString;
            // The status name comes from the current activity when there is one, and from the
            // job's own CurrentActivityName otherwise, with "--" when missing.
            if (Job.CurrentActivity != null)
            {
                CurrentStatus = Job.CurrentActivity.CurrentActivityName ?? "--";
            }
            else
            {
                CurrentStatus = Job.CurrentActivityName ?? "--";
            }
            TMSCode = Job.TMSCode ?? "--";
            // The priority shows its ObjectName. The equipment status on the next line follows the
            // same pattern, and both show "--" when the object is missing.
            ERPPriority = Job.ERPPriority != null ? Job.ERPPriority.ObjectName : "--";

            ERPStatus = Job.Equipment != null ? Job.Equipment.ERPStatus : "--";
        }

        /// <summary>
        /// Fetches the latest copy of the job and, when one comes back, replaces Job, notifies
        /// listeners and rebuilds the UI. A null result leaves everything as it was, and a null Job
        /// makes this a no-op.
        /// </summary>
        public async Task RefreshJob()
        {
            if (Job == null)
            {
                return;
            }
            Job job = await mApiService.GetJob(Job.ObjectID);
            if (job != null)
            {
                Job = job;
                Mvx.Resolve<IMvxMessenger>().Publish(new UpdateDataMessage<Job>(this, UpdateType.Refresh, job) { HasProgress = false });
                RefreshUisByJob();
            }
        }

        /// <summary>
        /// Adjusts the action list only while the job's activity code is "Draft", "Queried" or
        /// "Query". Urgent jobs get SubmitForApproval in place of SubmitForAssignment, and
        /// non-urgent jobs the reverse. For example, an urgent draft with [SubmitForAssignment,
        /// Close] becomes [Close, SubmitForApproval]. Job.CurrentActivity must be set whenever Job
        /// is not null.
        /// </summary>
        public void RefreshButtons(bool isUrgent, bool isFirstLoad = false)
        {
            if (Job == null || (!Job.CurrentActivity.CurrentActivityCode.Equals("Draft") && !Job.CurrentActivity.CurrentActivityCode.Equals("Queried") && !Job.CurrentActivity.CurrentActivityCode.Equals("Query")))
            {
                // Outside the editable activities the pending-update marker is cleared and the
                // list is left untouched.
                mNeedUpdateJob = false;
                return;
            }
           
            if (isUrgent)
            {
                // Only the first SubmitForAssignment is removed. SubmitForApproval is then added
                // if it is absent, so calling this again makes no further change.
                if (WorkflowActions.Any((item) => item.ActionCode.Equals("SubmitForAssignment")))
                {
                    WorkflowAction temp = WorkflowActions.First((item) => item.ActionCode.Equals("SubmitForAssignment"));
                    WorkflowActions.Remove(temp);
                    // A change made outside a first load sets the marker, so a caller calling with
                    // the default isFirstLoad of false can tell that the job's actions changed.
                    mNeedUpdateJob = !isFirstLoad;
                    RaisePropertyChanged(() => WorkflowActions);
                }
                if (WorkflowActions.All((item) => !item.ActionCode.Equals("SubmitForApproval")))
                {
                    WorkflowAction temp = new WorkflowAction() { ActionCode = "SubmitForApproval", ActionName = "Submit For Approval" };
                    WorkflowActions.Add(temp);
                    mNeedUpdateJob = !isFirstLoad;
                    RaisePropertyChanged(() => WorkflowActions);
                }
            }
            else
            {
                // The non-urgent path mirrors the urgent one: it drops the first SubmitForApproval
                // and adds SubmitForAssignment when it is missing. For example,
                // [SubmitForApproval] becomes [SubmitForAssignment].
                if (WorkflowActions.Any((item) => item.ActionCode.Equals("SubmitForApproval")))
                {
                    WorkflowAction temp = WorkflowActions.First((item) => item.ActionCode.Equals("SubmitForApproval"));
                    WorkflowActions.Remove(temp);
                    mNeedUpdateJob = !isFirstLoad;
                    RaisePropertyChanged(() => WorkflowActions);
                }
                if (WorkflowActions.All((item) => !item.ActionCode.Equals("SubmitForAssignment")))
                {
                    // The added action exists only on the client, and its display name is given
                    // here.
                    WorkflowAction temp = new WorkflowAction() { ActionCode = "SubmitForAssignment", ActionName = "Submit For Assignment" };
                    WorkflowActions.Add(temp);
                    mNeedUpdateJob = !isFirstLoad;
                    RaisePropertyChanged(() => WorkflowActions);
                }
            }
        }
        #endregion
    }
}

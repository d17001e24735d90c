/*
 * Drives the main screen after sign-in. On load it requests lookup code lists and a settings
 * object from the API service in parallel, then fetches three workflow status lists, and stores
 * all of them in the cache service. It then reads the user record stored under "KUserData" and
 * uses its role codes to choose which menu tabs and buttons show and which screen opens first.
 * Technicians who are on duty but have no route get a route picker; its select and done commands
 * sign them onto a route and write the updated record back to settings. MenuVm is created in
 * Initialize, and LoadData and several commands dereference it.
 */
using Velvivex.Core.Exceptions;
using Velvivex.Core.Helpers;
using Velvivex.Core.Enums;
using Velvivex.Core.Models;
using Velvivex.Core.Services;
using Velvivex.Core.ViewModels.Items;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Velvivex.Core.ViewModels
{
    public class MainViewModel : BaseViewModel
    {
        /// <summary>
        /// User record deserialized from the "KUserData" setting. LoadData and UpdateLocation both
        /// replace it, and DoneSelectRouteClick changes its route fields and saves it back under
        /// the same key.
        /// </summary>
        public UserInfo mUserInfo;
        /// <summary>
        /// Reset to false for each load that finds a user record, and set true only on the
        /// supervisor or private-manager path in LoadData.
        /// </summary>
        public bool mCanHasNewJob = false;
        private int mintervalTrackingLocation;
        public DateTime? CurrentDateTime;
        /// <summary>
        /// Bindable tracking interval. GetMapTrackingInterval has a local variable of the same name
        /// and returns its value without setting this property.
        /// </summary>
        public int intervalTrackingLocation { get => mintervalTrackingLocation; set { mintervalTrackingLocation = value; RaisePropertyChanged(() => intervalTrackingLocation); } }

        private MenuViewModel mMenuVm;
        private string mDutyTitle;
        private bool mHasNewClaim;
        private bool mHasNewOTRequest;
        private bool mHasFilter;
        private bool mHasNewJob;
        private ClaimType mClaimType;
        private string mTitle;

        /// <summary>
        /// The base constructor receives progressService before platformService, which is the
        /// reverse of this constructor's parameter order.
        /// </summary>
        public MainViewModel(IMvxNavigationService navigationService,
                             IMessageboxService messageboxService,
                             IPlatformService platformService,
                             IProgressService progressService,
                             IApiService apiService,
                             ICacheService cacheService) :
                             base(navigationService,
                                  messageboxService,
                                  progressService,
                                  platformService,
                                  apiService,
                                  cacheService)
        {

        }
        /// <summary>
        /// Set from outside this class and may be null. LoadData, MenuClick and
        /// DoneSelectRouteClick check it before showing the menu or the route popup.
        /// </summary>
        public IMainView View { get; set; }
        public MenuViewModel MenuVm { get => mMenuVm; set { mMenuVm = value; RaisePropertyChanged(() => MenuVm); } }

        public string DutyTitle { get => mDutyTitle; set { mDutyTitle = value; RaisePropertyChanged(() => DutyTitle); } }
        /// <summary>
        /// FilterClick reads this flag first when choosing a filter screen.
        /// </summary>
        public bool HasNewClaim { get => mHasNewClaim; set { mHasNewClaim = value; RaisePropertyChanged(() => HasNewClaim); } }
        public bool HasNewOTRequest { get => mHasNewOTRequest; set { mHasNewOTRequest = value; RaisePropertyChanged(() => HasNewOTRequest); } }
        public bool HasFilter { get => mHasFilter; set { mHasFilter = value; RaisePropertyChanged(() => HasFilter); } }

        public bool HasNewJob { get => mHasNewJob; set { mHasNewJob = value; RaisePropertyChanged(() => HasNewJob); } }

        public ClaimType ClaimType { get => mClaimType; set { mClaimType = value; RaisePropertyChanged(() => ClaimType); } }

        /// <summary>
        /// Items for the route picker, each carrying a Selected flag. LoadData appends to this
        /// collection and does not clear it first.
        /// </summary>
        private MvxObservableCollection<SelectRouteItemViewModel> mRoutes = new MvxObservableCollection<SelectRouteItemViewModel>();
        public MvxObservableCollection<SelectRouteItemViewModel> Routes { get => mRoutes; set { mRoutes = value; RaisePropertyChanged(() => Routes); } }

        public string Title { get => mTitle; set { mTitle = value; RaisePropertyChanged(() => Title); } }


        /// <summary>
        /// Runs base initialization first, then builds the menu view model that LoadData and the
        /// commands use through MenuVm.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();

            InitChildVMs();
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();

            CheckGPSAndForceTurnOnIfNeeds();
        }
        /// <summary>
        /// This is async void, so callers cannot await it. Only SessionExpiredException is caught
        /// here.
        /// </summary>
        protected override async void LoadData()
        {
            base.LoadData();

            try
            {

                // The progress indicator shown here is hidden at the end of the try block or in
                // the catch. On the technician no-route path it is also hidden earlier, before the
                // route list is shown.
                mProgressService.ShowProgress();
                mPlatformService.ShowNetworkIndicator();

                // All fourteen requests start before any await, so they run concurrently.
                var typesOfWorkTask = mApiService.GetCode("TypeOfWork");
                var typesOfServiceTask = mApiService.GetCode("TypeOfService");
                var typesOfProblemTask = mApiService.GetCode("TypeOfProblem");
                var causesOfProblemTask = mApiService.GetCode("CauseOfProblem");
                var resolutionsTask = mApiService.GetCode("Resolution");
                var jobTypesTask = mApiService.GetCode("OTJobType");
                var reasonsTask = mApiService.GetCode("ReasonForOT");
                var transportTypesTask = mApiService.GetCode("TransportType");
                var allowanceTypesTask = mApiService.GetCode("AllowanceType");
                var jobUrgencyTask = mApiService.GetCode("JobUrgency");
                var breakdownCodesTask = mApiService.GetCode("BreakdownCode");
                var breakdownSubCodesTask = mApiService.GetCode("BreakdownSubCode");
                var priorityCallbacksCodesTask = mApiService.GetCode("ERPPriority");
                var fsmsSetting = mApiService.GetFSMSSetting();


                // WhenAll throws if any task faults. Once it returns, every task has completed, so
                // HandleCodeTask and HandleFSMSSettings can read Result without blocking.
                await Task.WhenAll(new List<Task> { typesOfWorkTask, typesOfServiceTask, typesOfProblemTask, causesOfProblemTask, resolutionsTask, jobTypesTask, reasonsTask, transportTypesTask, allowanceTypesTask, jobUrgencyTask, breakdownCodesTask, breakdownSubCodesTask, priorityCallbacksCodesTask, fsmsSetting });

                // The three status lists are awaited one after another, not in parallel.
                var jobStatuses = await mApiService.GetWorkflowStatusList("OWork");
                var claimStatuses = await mApiService.GetWorkflowStatusList("OClaim");
                var otStatuses = await mApiService.GetWorkflowStatusList("OOTRequest");

                // A null status list is replaced with an empty list, so readers of the cache get a
                // list in every case.
                if (jobStatuses != null)
                {
                    mCacheService.JobStatuses = jobStatuses;
                }
                else
                {
                    mCacheService.JobStatuses = new List<WorkflowStatus>();
                }

                if (claimStatuses != null)
                {
                    mCacheService.ClaimStatuses = claimStatuses;
                }
                else
                {
                    mCacheService.ClaimStatuses = new List<WorkflowStatus>();
                }

                if (otStatuses != null)
                {
                    mCacheService.OTRequestStatuses = otStatuses;
                }
                else
                {
                    mCacheService.OTRequestStatuses = new List<WorkflowStatus>();
                }
                // Each code list has null entries removed, and a missing response becomes an empty
                // list.
                mCacheService.TypesOfWork = HandleCodeTask(typesOfWorkTask);
                mCacheService.TypesOfService = HandleCodeTask(typesOfServiceTask);
                mCacheService.TypesOfProblem = HandleCodeTask(typesOfProblemTask);
                mCacheService.CausesOfProblem = HandleCodeTask(causesOfProblemTask);
                mCacheService.Resolutions = HandleCodeTask(resolutionsTask);
                mCacheService.JobTypes = HandleCodeTask(jobTypesTask);
                mCacheService.Reasons = HandleCodeTask(reasonsTask);
                mCacheService.TransportTypes = HandleCodeTask(transportTypesTask);
                mCacheService.AllowanceTypes = HandleCodeTask(allowanceTypesTask);
                mCacheService.JobUrgency = HandleCodeTask(jobUrgencyTask);
                mCacheService.BreakdownCodes = HandleCodeTask(breakdownCodesTask);
                mCacheService.BreakdownSubCodes = HandleCodeTask(breakdownSubCodesTask);
                mCacheService.PriorityCallbacks = HandleCodeTask(priorityCallbacksCodesTask);

                // When no user record is found, the role-based setup is skipped, but the progress
                // is still hidden and the menu is still shown below.
                mUserInfo = JsonConvert.DeserializeObject<UserInfo>(Settings.Get("KUserData", ""));
                if (mUserInfo != null)
                {
                    MenuVm.FullName = mUserInfo.UserFullName;
                    // The menu's Email field shows the current route's name, or "--" when there is
                    // no route.
                    MenuVm.Email = mUserInfo.Route != null ? mUserInfo.Route.ObjectName : "--";
                    mCanHasNewJob = false;
                    if (mUserInfo.UserData != null)
                    {
                        // Attaches the settings fetched in parallel above to the user data.
                        mUserInfo.UserData.FSMSSetting = HandleFSMSSettings(fsmsSetting);
                    }
                    if (mUserInfo.UserRoles != null && mUserInfo.UserRoles.Count > 0)
                    {
                        // The job summary is offered to section heads, supervisors and private
                        // managers. string.Equals is ordinal and case-sensitive, so stored role
                        // codes must match exactly.
                        MenuVm.HasJobSummary = mUserInfo.UserRoles.Any(item => item.RoleCode.Equals("WORKSECTIONHEAD")
                                                                            || item.RoleCode.Equals("WORKSUPERVISOR")
                                                                            || item.RoleCode.Equals("WORKMANAGERPRIVATE"));
                        // This branch is checked before the technician branch. A user holding both
                        // a supervisor or manager role and the technician role therefore goes to
                        // the map without duty or route buttons.
                        if (mUserInfo.UserRoles.Any(item => item.RoleCode.Equals("WORKSUPERVISOR")) || mUserInfo.UserRoles.Any(item => item.RoleCode.Equals("WORKMANAGERPRIVATE")))
                        {
                            MenuVm.HasJobTab = true;
                            MenuVm.HasMapTab = true;
                            MenuVm.HasSignOnOffDutyBtn = false;
                            MenuVm.HasSwitchRouteBtn = false;
                            MenuVm.HasSignOutRouteBtn = false;
                            MenuVm.HasSignInRouteBtn = false;
                            Title = "MAP";
                            mCanHasNewJob = true;
                            await mNavigationService.Navigate<MapViewModel>();
                        }
                        else if (mUserInfo.UserRoles.Any(item => item.RoleCode.Equals("WORKTECHNICIAN")))
                        {
                            // Technician path: duty state sets the duty button title and the first
                            // tab, and route presence sets the route buttons.
                            MenuVm.HasMapTab = false;
                            MenuVm.HasSignOnOffDutyBtn = true;
                            // Only the value 1 counts as on duty. With 1 the button reads "SIGN
                            // OFF DUTY" and the job tab opens; with 0 or any other value it reads
                            // "SIGN ON DUTY", the job tab is hidden and OT requests open.
                            if (mUserInfo.IsSignedOnDuty == 1)
                            {
                                DutyTitle = "SIGN OFF DUTY";
                                MenuVm.HasJobTab = true;
                                MenuVm.JobClickCommand.Execute();
                            }
                            else
                            {
                                DutyTitle = "SIGN ON DUTY";
                                MenuVm.HasJobTab = false;
                                MenuVm.OtRequestClickCommand.Execute();
                            }
                            // Route state is derived from the Route object, and IsSignedOnRoute
                            // and RouteId are rewritten to match it. This avoids relying on
                            // whatever those two fields held in storage.
                            if (mUserInfo.Route == null)
                            {
                                MenuVm.HasSignInRouteBtn = mUserInfo.IsSignedOnDuty == 1; // onDuty : no route : enable btn to sign in route ; offDuty : no route : disable
                                MenuVm.HasSwitchRouteBtn = false;// case onDuty : no route : ; offDuty : no route : disable
                                MenuVm.HasSignOutRouteBtn = false; // case no route : don't need to sign out route
                                mUserInfo.IsSignedOnRoute = false;
                                mUserInfo.RouteId = "";
                            }
                            else
                            {
                                MenuVm.HasSignInRouteBtn = false; // onduty or offduty : route not null : don't to sign in route
                                mUserInfo.IsSignedOnRoute = true;
                                mUserInfo.RouteId = mUserInfo.Route.ObjectID;
                                MenuVm.HasSignOutRouteBtn = true;
                                MenuVm.HasSwitchRouteBtn = mUserInfo.IsSignedOnDuty == 1;  // case offDuty : route : hide ; onDuty : route : show
                            }
                            // Persists the normalised route fields so later reads of "KUserData"
                            // in UpdateLocation and this class's route commands see them.
                            Settings.Set("KUserData", JsonConvert.SerializeObject(mUserInfo));
                            // IsSignedOnRoute was assigned on both branches just above, so the
                            // cast to bool has a value to unwrap.
                            if (mUserInfo.IsSignedOnDuty == 1 && !(bool)mUserInfo.IsSignedOnRoute)
                            {
                                // Only an on-duty technician with no route is asked to pick one.
                                // Progress is hidden before the popup, and hidden again at the end
                                // of the try block.
                                var routesResp = await mApiService.GetRouteList(true);
                                mProgressService.HideProgress();
                                mPlatformService.HideNetworkIndicator();
                                if (routesResp != null)
                                {
                                    if (routesResp.Routes != null)
                                    {
                                        // Each route from the response is wrapped in an item view
                                        // model. Items from an earlier load stay in the
                                        // collection.
                                        Routes.AddRange(routesResp.Routes.Select(item => new SelectRouteItemViewModel(item)));

                                        if (View != null)
                                        {
                                            // Passes the popup a callback that shows the menu.
                                            View.ShowSelectRoutePopup(() => View.ShowMenu());
                                        }
                                    }
                                    else
                                    {
                                        // A toast appears only when the response arrived but
                                        // carries no route list; a null response shows nothing.
                                        mMessageboxService.ShowToast("No route found", 1500);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Users with roles but none of the recognised codes get no job or map
                            // tab and no duty or route buttons, and they land on OT requests.
                            MenuVm.HasJobTab = false;
                            MenuVm.HasMapTab = false;
                            MenuVm.HasSignOnOffDutyBtn = false;
                            MenuVm.HasSwitchRouteBtn = false;
                            MenuVm.HasSignOutRouteBtn = false;
                            MenuVm.HasSignInRouteBtn = false;
                            MenuVm.OtRequestClickCommand.Execute();
                        }
                    }
                }

                mProgressService.HideProgress();
                mPlatformService.HideNetworkIndicator();
                if (View != null)
                {
                    View.ShowMenu();
                }
            }
            catch (SessionExpiredException ex)
            {
                mProgressService.HideProgress();
                mPlatformService.HideNetworkIndicator();
                // Hides the indicators before handing over to the base session-expiry handling.
                HandleSessionExpiredAsync();
            }
        }

        private MvxCommand mMenuClickCommand;
        /// <summary>
        /// The command is created on first access and the same instance is reused afterwards; the
        /// other commands below follow this pattern.
        /// </summary>
        public MvxCommand MenuClickCommand => mMenuClickCommand ?? (mMenuClickCommand = new MvxCommand(MenuClick));
        private void MenuClick()
        {
            if (View != null)
            {
                View.ShowMenu();
            }
        }

        private MvxCommand mNewOTRequestClickCommand;
        public MvxCommand NewOTRequestClickCommand => mNewOTRequestClickCommand ?? (mNewOTRequestClickCommand = new MvxCommand(NewOTRequestClickAsync));
        private async void NewOTRequestClickAsync()
        {
            // Opens the create screen with a null OTRequest parameter.
            await mNavigationService.Navigate<CreateOTRequestViewModel, OTRequest>(null);
        }

        private MvxCommand mNewClaimClickCommand;
        public MvxCommand NewClaimClickCommand => mNewClaimClickCommand ?? (mNewClaimClickCommand = new MvxCommand(NewClaimClick));
        private void NewClaimClick()
        {
            mNavigationService.Navigate<CreateClaimViewModel, BriefClaim>(null);
        }

        private MvxCommand mFilterClickCommand;
        public MvxCommand FilterClickCommand => mFilterClickCommand ?? (mFilterClickCommand = new MvxCommand(FilterClick));

        /// <summary>
        /// HasNewClaim takes precedence over the menu's OT selection. With neither set, the job
        /// filter opens.
        /// </summary>
        private void FilterClick()
        {
            if (HasNewClaim)
            {
                mNavigationService.Navigate<FilterClaimViewModel>();
            }
            else if (MenuVm.OtRequestSelected)
            {
                mNavigationService.Navigate<FilterOtRequestViewModel>();
            }
            else
            {
                mNavigationService.Navigate<FilterJobViewModel>();
            }
        }

        private MvxCommand mNewJobClickCommand;
        public MvxCommand NewJobClickCommand => mNewJobClickCommand ?? (mNewJobClickCommand = new MvxCommand(NewJobClick));

        private async void NewJobClick()
        {
            // Opens the job create screen with a null Job parameter.
            await mNavigationService.Navigate<CreateJobViewModel, Job>(null);
        }

        private MvxCommand mCancelSelectRouteClickCommand;
        public MvxCommand CancelSelectRouteClickCommand => mCancelSelectRouteClickCommand ?? (mCancelSelectRouteClickCommand = new MvxCommand(CancelSelectRouteClick));

        private void CancelSelectRouteClick()
        {
            // Hides the route picker and returns the user to the menu.
            View.HideSelectRoutePopup();
            View.ShowMenu();
        }

        private MvxCommand<SelectRouteItemViewModel> mSelextRouteItemClickCommand;
        public MvxCommand<SelectRouteItemViewModel> SelextRouteItemClickCommand => mSelextRouteItemClickCommand ?? (mSelextRouteItemClickCommand = new MvxCommand<SelectRouteItemViewModel>(SelextRouteItemClick));

        /// <summary>
        /// Clears every item before marking the tapped one, so at most one route is Selected at a
        /// time.
        /// </summary>
        private void SelextRouteItemClick(SelectRouteItemViewModel item)
        {
            foreach (var route in Routes)
            {
                route.Selected = false;
            }

            item.Selected = true;
        }

        private MvxCommand mDoneSelectRouteClickCommand;
        public MvxCommand DoneSelectRouteClickCommand => mDoneSelectRouteClickCommand ?? (mDoneSelectRouteClickCommand = new MvxCommand(DoneSelectRouteClick));

        private async void DoneSelectRouteClick()
        {
            // Connectivity is checked before anything else, and no progress indicator is shown
            // when offline.
            if (!NetworkConnectivity.HasInternetAccess)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }
            // Takes the ObjectID of the first selected route. The result is null when nothing is
            // selected, which leads to the "Please select a route" toast.
            var routeId = Routes.Where(item => item.Selected).Select(item => item.Route.ObjectID).FirstOrDefault();

            if (routeId != null)
            {
                mPlatformService.ShowNetworkIndicator();
                mProgressService.ShowProgress();
                try
                {
                    var signOnRouteResponse = await mApiService.SignInRoute(routeId);
                    // If the response is null or reports failure, no state changes and the popup
                    // stays open; only the indicators are hidden below.
                    if (signOnRouteResponse != null && signOnRouteResponse.IsSignInOutRouteSuccessful)
                    {
                        mUserInfo.IsSignedOnRoute = true;
                        mUserInfo.RouteId = routeId;
                        mUserInfo.Route = Routes.First(item => item.Selected).Route;
                        // An on-duty user (IsSignedOnDuty == 1) gets the switch-route button; any
                        // other value hides it.
                        MenuVm.HasSwitchRouteBtn = mUserInfo.IsSignedOnDuty == 1; // switch route btn case onduty : true ; case offduty : false
                        MenuVm.HasSignOutRouteBtn = true;
                        MenuVm.HasSignInRouteBtn = false;
                        MenuVm.Email = mUserInfo.Route.ObjectName;
                        // Saves the new route to settings so UpdateLocation and later loads read
                        // it.
                        Settings.Set("KUserData", JsonConvert.SerializeObject(mUserInfo));
                        Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Sign on route successfully", 1500);

                        if (View != null)
                        {
                            View.HideSelectRoutePopup();
                        }
                        // After a successful sign-on, the job tab opens.
                        MenuVm.JobClickCommand.Execute();
                    }
                }
                catch (SessionExpiredException)
                {
                    HandleSessionExpiredAsync();
                }

                // Reached after success, after an unsuccessful response, and after the
                // session-expiry catch, because that catch does not return.
                mPlatformService.HideNetworkIndicator();
                mProgressService.HideProgress();
            }
            else
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Please select a route", 1500);
            }
        }

        /// <summary>
        /// Loads MenuViewModel through the MvvmCross loader with no saved state, then gives it a
        /// ParentVm reference back to this view model.
        /// </summary>
        private void InitChildVMs()
        {
            var viewModelLoader = Mvx.IoCProvider.Resolve<IMvxViewModelLoader>();

            //Menu
            MenuVm = viewModelLoader.LoadViewModel(new MvxViewModelRequest(typeof(MenuViewModel)), null, null) as MenuViewModel;
            MenuVm.ParentVm = this;
        }

        /// <summary>
        /// Returns null for a missing or empty stored record instead of passing an empty string to
        /// the deserializer.
        /// </summary>
        private UserInfo LoadUser()
        {
            var strDataObj = Settings.Get("KUserData", string.Empty);
            if (!string.IsNullOrEmpty(strDataObj))
            {
                return JsonConvert.DeserializeObject<UserInfo>(strDataObj);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the response list with null entries removed. An incomplete task, a null response
        /// or a null list all give an empty list; for example, [A, null, B] becomes [A, B].
        /// </summary>
        private List<Code> HandleCodeTask(Task<BaseListResponse<Code>> task)
        {
            if (task.IsCompleted)
            {
                var response = task.Result;
                if (response != null && response.List != null)
                {
                    return response.List.Where(item => item != null).ToList();
                }
            }

            return new List<Code>();
        }
        /// <summary>
        /// Returns the fetched settings when the task has completed, and null otherwise.
        /// </summary>
        private FSMSSetting HandleFSMSSettings(Task<FSMSSetting> task)
        {
            if (task.IsCompleted)
            {
                return task.Result;
            }
            return null;
        }

        /// <summary>
        /// Coordinates are rounded to five decimals for the cache (for example, 10.7769543 becomes
        /// 10.77695), but the API receives the unrounded values. The cache is updated even when
        /// offline; only the server update needs connectivity.
        /// </summary>
        public async void UpdateLocation(double lat, double lng)
        {
            mCacheService.LocationLat = Math.Round(lat, 5);
            mCacheService.LocationLng = Math.Round(lng, 5);

            if (!NetworkConnectivity.HasInternetAccess)
            {
                return;
            }

            try
            {
                // Re-reads the user record from settings, replacing mUserInfo. Only users with the
                // technician role report their location to the server.
                mUserInfo = JsonConvert.DeserializeObject<UserInfo>(Settings.Get("KUserData", ""));
                if (mUserInfo != null && mUserInfo.UserRoles != null)
                {
                    if (mUserInfo.UserRoles.Any(item => item.RoleCode.Equals("WORKTECHNICIAN")))
                    {
                        await mApiService.UpdateTechnicianLocation(lat, lng);
                    }
                }
            }
            catch (SessionExpiredException ex)
            {

                HandleSessionExpiredAsync();
            }

        }

        /// <summary>
        /// Returns 0 when offline or on session expiry. Otherwise it returns AppMapTrackingInterval
        /// from a fresh settings request, or 0 when that request returns null.
        /// </summary>
        public async Task<int?> GetMapTrackingInterval()
        {
            int? intervalTrackingLocation = 0;

            if (!NetworkConnectivity.HasInternetAccess)
            {
                return 0;
            }

            try
            {
                var fsmsSetting = await mApiService.GetFSMSSetting();
                if (fsmsSetting != null)
                {
                    intervalTrackingLocation = fsmsSetting.AppMapTrackingInterval;
                    return intervalTrackingLocation;
                }
                else
                {
                    return intervalTrackingLocation;
                }

            }
            catch (SessionExpiredException ex)
            {

                HandleSessionExpiredAsync();
                return 0;
            }
        }


        /// <summary>
        /// Navigates to the login screen through the navigation service.
        /// </summary>
        public void BackToLogin()
        {
            mNavigationService.Navigate<LoginViewModel>();
        }

        /// <summary>
        /// Navigates to MainViewModel again through the navigation service.
        /// </summary>
        public void Reload()
        {
            mNavigationService.Navigate<MainViewModel>();
        }




    }
}

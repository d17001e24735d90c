/*
 * Drives the app's side menu. It tracks which screen is selected and which buttons are shown, and
 * turns each menu tap into changes on the parent MainViewModel followed by navigation. Each screen
 * handler hides the menu, returns early when its screen is already current, resets the cached
 * filters it uses, sets the highlight flags and SelectedMenu, then navigates. The duty and route
 * handlers call the API while the progress indicator shows, update the parent's user info, store
 * it as JSON under the "KUserData" setting and recompute the button visibility flags. ParentVm
 * must be set before any command runs, because every handler dereferences it.
 */
using Velvivex.Core.Helpers;
using Velvivex.Core.Messengers;
using MvvmCross;
using MvvmCross.ViewModels;
using Velvivex.Core.Navigation;
using Velvivex.Core.Services;
using MvvmCross.Plugin.Messenger;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using Velvivex.Core.Exceptions;
using Velvivex.Core.Models;
using Velvivex.Core.ViewModels.Items;
using System.Linq;

namespace Velvivex.Core.ViewModels
{
    /// <summary>
    /// Screens the menu can select. Map is the first member, so it is also default(MenuItem), which
    /// is the value SelectedMenu holds before any tap.
    /// </summary>
    public enum MenuItem
    {
        Map,
        Job,
        AvailableJob,
        OtRequest,
        Claim
    }
    /// <summary>
    /// Bound by the menu view. Its lazily created commands change both its own flags and the parent
    /// view model's title and toolbar flags.
    /// </summary>
    public class MenuViewModel : BaseViewModel
    {
        private MainViewModel mParentVm;
        private MenuItem mSelectedMenu;
        private string mFullName;
        private string mEmail;
        /// <summary>
        /// Starts true to match the default SelectedMenu of Map, so the map entry is highlighted
        /// before any tap. The other selection flags start false.
        /// </summary>
        private bool mMapScreenSelected = true;
        private bool mJobSelected;
        private bool mAvailableJobSelected;
        private bool mOtRequestSelected;
        private bool mClaimListSelected;

        /// <summary>
        /// Visibility flags for menu entries and buttons; the duty and route handlers below
        /// recompute them from the user's duty and route state.
        /// </summary>
        private bool mHasJobTab;
        private bool mHasMapTab;
        private bool mHasJobSummary;
        private bool mHasSignOnOffDutyBtn;
        private bool mHasSwitchRouteBtn;
        private bool mHasSignInRouteBtn;
        private bool mHasSignOutRouteBtn;

        private MvxCommand mMapClickCommand;
        private MvxCommand mClaimClickCommand;
        private MvxCommand mJobClickCommand;
        private MvxCommand mAvailableJobClickCommand;
        private MvxCommand mOtRequestClickCommand;
        private MvxCommand mEquipementMovementHistoryClickCommand;
        private MvxCommand mJobSummaryClickCommand;
        private MvxCommand mSignOnDutyClickCommand;
        private MvxCommand mSwitchRouteClickCommand;
        private MvxCommand mSignOutRouteClickCommand;
        private MvxCommand mLogOutClickCommand;
        /// <summary>
        /// Forwards the services to BaseViewModel, whose constructor takes the progress service
        /// before the platform service, the reverse of this constructor's parameter order.
        /// </summary>
        public MenuViewModel(IMvxNavigationService navigationService,
                             IMessageboxService messageboxService,
                             IPlatformService platformService,
                             IProgressService progressService,
                             IApiService apiService,
                             ICacheService cacheService)
            : base(navigationService,
                   messageboxService,
                   progressService,
                   platformService,
                   apiService,
                   cacheService)
        {
        }

        /// <summary>
        /// Owner of this menu. Handlers read its View, user info and Routes and write its Title and
        /// toolbar flags, so it has to be assigned before any command executes.
        /// </summary>
        public MainViewModel ParentVm
        {
            get => mParentVm;
            set
            {
                mParentVm = value;
                RaisePropertyChanged(nameof(ParentVm));
            }
        }

        /// <summary>
        /// Current screen. Handlers compare it with their own entry to ignore repeat taps, and the
        /// two job handlers also read the old value to choose between refreshing and navigating.
        /// </summary>
        public MenuItem SelectedMenu
        {
            get => mSelectedMenu;
            set
            {
                mSelectedMenu = value;
                RaisePropertyChanged(nameof(SelectedMenu));
            }
        }

        public string FullName
        {
            get => mFullName;
            set
            {
                mFullName = value;
                RaisePropertyChanged(nameof(FullName));
            }
        }

        public string Email
        {
            get => mEmail;
            set
            {
                mEmail = value;
                RaisePropertyChanged(nameof(Email));
            }
        }

        public bool JobSelected
        {
            get => mJobSelected;
            set
            {
                mJobSelected = value;
                RaisePropertyChanged(nameof(JobSelected));
            }
        }

        public bool AvailableJobSelected
        {
            get => mAvailableJobSelected;
            set
            {
                mAvailableJobSelected = value;
                RaisePropertyChanged(nameof(AvailableJobSelected));
            }
        }

        public bool OtRequestSelected
        {
            get => mOtRequestSelected;
            set
            {
                mOtRequestSelected = value;
                RaisePropertyChanged(nameof(OtRequestSelected));
            }
        }

        public bool ClaimListSelected
        {
            get => mClaimListSelected;
            set
            {
                mClaimListSelected = value;
                RaisePropertyChanged(nameof(ClaimListSelected));
            }
        }

        public bool MapScreenSelected
        {
            get => mMapScreenSelected;
            set
            {
                mMapScreenSelected = value;
                RaisePropertyChanged(nameof(MapScreenSelected));
            }
        }

        public bool HasJobTab
        {
            get => mHasJobTab;
            set
            {
                mHasJobTab = value;
                RaisePropertyChanged(nameof(HasJobTab));
            }
        }

        public bool HasMapTab
        {
            get => mHasMapTab;
            set
            {
                mHasMapTab = value;
                RaisePropertyChanged(nameof(HasMapTab));
            }
        }

        public bool HasJobSummary
        {
            get => mHasJobSummary;
            set
            {
                mHasJobSummary = value;
                RaisePropertyChanged(nameof(HasJobSummary));
            }
        }

        public bool HasSignOnOffDutyBtn
        {
            get => mHasSignOnOffDutyBtn;
            set
            {
                mHasSignOnOffDutyBtn = value;
                RaisePropertyChanged(nameof(HasSignOnOffDutyBtn));
            }
        }

        public bool HasSwitchRouteBtn
        {
            get => mHasSwitchRouteBtn;
            set
            {
                mHasSwitchRouteBtn = value;
                RaisePropertyChanged(nameof(HasSwitchRouteBtn));
            }
        }

        public bool HasSignInRouteBtn
        {
            get => mHasSignInRouteBtn;
            set
            {
                mHasSignInRouteBtn = value;
                RaisePropertyChanged(nameof(HasSignInRouteBtn));
            }
        }

        public bool HasSignOutRouteBtn
        {
            get => mHasSignOutRouteBtn;
            set
            {
                mHasSignOutRouteBtn = value;
                RaisePropertyChanged(nameof(HasSignOutRouteBtn));
            }
        }

        /// <summary>
        /// Created on first access and cached, so the view always binds to the same command
        /// instance; every command property below follows this pattern.
        /// </summary>
        public MvxCommand MapClickCommand =>
            mMapClickCommand ?? (mMapClickCommand = new MvxCommand(MapClick));

        private async void MapClick()
        {
            // Hides the menu even when the tap is on the current screen, so a repeat tap simply
            // closes the menu.
            if (mParentVm.View != null)
                mParentVm.View.HideMenu();

            if (SelectedMenu == MenuItem.Map)
                return;

            // On the Touch platform, waits 200 ms after hiding the menu before the title changes
            // and navigation starts.
            if (mPlatformService.OS == OS.Touch)
                await Task.Delay(200);

            // The map screen shows no filter and none of the create buttons in the parent's
            // toolbar.
            mParentVm.Title = "MAP";
            mParentVm.HasFilter = false;
            mParentVm.HasNewClaim = false;
            mParentVm.HasNewOTRequest = false;
            mParentVm.HasNewJob = false;
            SelectedMenu = MenuItem.Map;
            ShowCurrentSelected(false, false, false, true, false);
            // Replaces the claim, OT request and job filters with fresh instances, so a list
            // opened later starts unfiltered.
            Mvx.IoCProvider.Resolve<ICacheService>().ClaimFilter = new ClaimFilter();
            Mvx.IoCProvider.Resolve<ICacheService>().OTRequestFilter = new OTRequestFilter();
            mCacheService.JobFilter = new JobFilter();
            await mNavigationService.Navigate<MapViewModel>();
        }

        public MvxCommand ClaimClickCommand =>
            mClaimClickCommand ?? (mClaimClickCommand = new MvxCommand(ClaimClick));

        /// <summary>
        /// Synchronous wrapper so the command can start ClaimClickAsync; the sign-off paths await
        /// ClaimClickAsync directly instead.
        /// </summary>
        private void ClaimClick()
        {
            ClaimClickAsync();
        }

        private async Task ClaimClickAsync()
        {
            if (mParentVm.View != null)
                mParentVm.View.HideMenu();

            if (SelectedMenu == MenuItem.Claim)
                return;

            if (mPlatformService.OS == OS.Touch)
                await Task.Delay(200);

            mParentVm.Title = "CLAIM";
            // Claims show the filter and the new-claim button; the other create buttons are
            // hidden.
            mParentVm.HasFilter = true;
            mParentVm.HasNewClaim = true;
            mParentVm.HasNewOTRequest = false;
            mParentVm.HasNewJob = false;
            ShowCurrentSelected(false, false, true, false, false);
            // Resets the claim and job filters but leaves the OT request filter as it was.
            Mvx.IoCProvider.Resolve<ICacheService>().ClaimFilter = new ClaimFilter();
            mCacheService.JobFilter = new JobFilter();
            SelectedMenu = MenuItem.Claim;
            await mNavigationService.Navigate<ClaimListViewModel>();
        }

        public MvxCommand JobClickCommand =>
            mJobClickCommand ?? (mJobClickCommand = new MvxCommand(JobClick));

        private async void JobClick()
        {
            if (mParentVm.View != null)
                mParentVm.View.HideMenu();

            if (SelectedMenu == MenuItem.Job)
                return;

            if (mPlatformService.OS == OS.Touch)
                await Task.Delay(200);

            mParentVm.Title = "MY JOBS";
            mParentVm.HasFilter = true;
            mParentVm.HasNewClaim = false;
            mParentVm.HasNewOTRequest = false;
            // The new-job button appears only when the parent allows it through mCanHasNewJob.
            mParentVm.HasNewJob = mParentVm.mCanHasNewJob;
            // Puts the shared job list into "my jobs" mode; AvailableJobClickAsync sets this true
            // for the same JobViewModel.
            mCacheService.IsAvailableJobTab = false;
            ShowCurrentSelected(true, false, false, false, false);

            // My jobs and available jobs share JobViewModel. When switching from available jobs,
            // the open screen is told to refresh with the "Job" tag instead of being navigated to
            // again; from any other screen it navigates.
            if (SelectedMenu == MenuItem.AvailableJob)
                Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new UpdateDataMessage<Job>(this, UpdateType.Refresh, null, "Job"));
            else
                await mNavigationService.Navigate<JobViewModel>();

            // Set only after the branch above, because that branch needs the previous selection.
            SelectedMenu = MenuItem.Job;
        }

        public MvxCommand AvailableJobClickCommand =>
            mAvailableJobClickCommand ?? (mAvailableJobClickCommand = new MvxCommand(AvailableJobClickAsync));

        private async void AvailableJobClickAsync()
        {
            if (mParentVm.View != null)
                mParentVm.View.HideMenu();

            if (SelectedMenu == MenuItem.AvailableJob)
                return;

            if (mPlatformService.OS == OS.Touch)
                await Task.Delay(200);

            mParentVm.Title = "AVAILABLE JOBS";
            mParentVm.HasFilter = true;
            mParentVm.HasNewClaim = false;
            mParentVm.HasNewOTRequest = false;
            mParentVm.HasNewJob = mParentVm.mCanHasNewJob;
            // Switches the shared job list into available-jobs mode before the screen refreshes or
            // opens.
            mCacheService.IsAvailableJobTab = true;
            ShowCurrentSelected(false, false, false, false, true);

            // Mirror of JobClick: coming from My Jobs publishes a refresh tagged "AvailableJob" to
            // the already open JobViewModel, otherwise it navigates to it.
            if (SelectedMenu == MenuItem.Job)
                Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new UpdateDataMessage<Job>(this, UpdateType.Refresh, null, "AvailableJob"));
            else
                await mNavigationService.Navigate<JobViewModel>();

            SelectedMenu = MenuItem.AvailableJob;
        }

        public MvxCommand OtRequestClickCommand =>
            mOtRequestClickCommand ?? (mOtRequestClickCommand = new MvxCommand(OtRequestClick));

        private async void OtRequestClick()
        {
            if (mParentVm.View != null)
                mParentVm.View.HideMenu();

            if (SelectedMenu == MenuItem.OtRequest)
                return;

            if (mPlatformService.OS == OS.Touch)
                await Task.Delay(200);

            mParentVm.Title = "OT REQUEST";
            mParentVm.HasFilter = true;
            mParentVm.HasNewClaim = false;
            mParentVm.HasNewJob = false;

            // Reads the stored user info that the duty and route handlers write. An empty setting
            // deserializes to null, and then the new-request button is not turned on here.
            UserInfo userInfo = JsonConvert.DeserializeObject<UserInfo>(Settings.Get<string>("KUserData", ""));

            if (userInfo != null)
            {
                // Shows the new-request button unless the user has exactly one role and that role
                // is WORKTECHNICIAN. For example, roles {WORKTECHNICIAN} give false and no button,
                // while two roles, or zero, give true.
                if (userInfo.UserRoles.Count != 1 || !userInfo.UserRoles.Any(item => item.RoleCode.Equals("WORKTECHNICIAN")))
                {
                    mParentVm.HasNewOTRequest = true;
                }
            }

            ShowCurrentSelected(false, true, false, false, false);
            // Resets the OT request and job filters but leaves the claim filter as it was.
            Mvx.IoCProvider.Resolve<ICacheService>().OTRequestFilter = new OTRequestFilter();
            mCacheService.JobFilter = new JobFilter();
            SelectedMenu = MenuItem.OtRequest;
            await mNavigationService.Navigate<OtRequestViewModel>();
        }

        public MvxCommand EquipementMovementHistoryClickCommand =>
            mEquipementMovementHistoryClickCommand ?? (mEquipementMovementHistoryClickCommand = new MvxCommand(EquipementMovementHistoryClick));

        /// <summary>
        /// Pushes the history screen without hiding the menu or changing SelectedMenu and the
        /// highlight flags.
        /// </summary>
        private void EquipementMovementHistoryClick()
        {
            mNavigationService.Navigate<EquipmentMovementHistoryViewModel>();
        }

        public MvxCommand JobSummaryClickCommand =>
            mJobSummaryClickCommand ?? (mJobSummaryClickCommand = new MvxCommand(JobSummaryClick));

        /// <summary>
        /// Pushes the summary screen without hiding the menu or changing SelectedMenu and the
        /// highlight flags.
        /// </summary>
        private void JobSummaryClick()
        {
            mNavigationService.Navigate<JobSummaryViewModel>();
        }

        public MvxCommand SignOnDutyClickCommand =>
            mSignOnDutyClickCommand ?? (mSignOnDutyClickCommand = new MvxCommand(SignOnDutyClick));

        private async void SignOnDutyClick()
        {
            // Stops before progress is shown when there is no internet access, so nothing needs
            // hiding on this path.
            if (!NetworkConnectivity.HasInternetAccess)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.");
                return;
            }

            mPlatformService.ShowNetworkIndicator();
            mProgressService.ShowProgress();

            try
            {
                // The parent's duty button title decides the direction: "SIGN ON DUTY" signs on,
                // and any other title signs off.
                if (mParentVm.DutyTitle.Equals("SIGN ON DUTY"))
                {
                    // Sends the user's object ID with longitude, then latitude, from the cache; a
                    // missing coordinate is sent as 0.
                    DutyResponse dutyResponse = await mApiService.SignOnDuty(mParentVm.mUserInfo.UserData.ObjectID, mCacheService.LocationLng.GetValueOrDefault(), mCacheService.LocationLat.GetValueOrDefault());
                    if (dutyResponse != null)
                    {
                        if (dutyResponse.IsSignOnOffDutySuccessful)
                        {
                            // Local state changes after a successful sign-on happen only while the
                            // parent has a view. Without one, the title, flags and stored settings
                            // stay as they were.
                            if (mParentVm.View != null)
                            {
                                mParentVm.DutyTitle = "SIGN OFF DUTY";
                                mParentVm.View.HideMenu();

                                // Login user signed-on duty
                                HasJobTab = true;

                                mParentVm.mUserInfo.IsSignedOnDuty = 1;

                                // With no route yet, only Sign In Route shows; with a route,
                                // Switch Route and Sign Out Route show instead.
                                HasSignInRouteBtn = mParentVm.mUserInfo.Route == null;
                                HasSwitchRouteBtn = mParentVm.mUserInfo.Route != null;
                                HasSignOutRouteBtn = mParentVm.mUserInfo.Route != null;

                                // Stores the updated user info so later reads of "KUserData", such
                                // as the OT request role check, see the on-duty state.
                                Settings.Set("KUserData", JsonConvert.SerializeObject(mParentVm.mUserInfo));

                                // A user who goes on duty without a route is offered the route
                                // list straight away, and closing the popup reopens the menu.
                                if (mParentVm.mUserInfo.Route == null)
                                {
                                    RoutesResponse routesResponse = await mApiService.GetRouteList(true);
                                    if (routesResponse != null)
                                    {
                                        if (routesResponse.Routes != null)
                                        {
                                            // Wraps each route in a SelectRouteItemViewModel and
                                            // replaces the contents of the parent's Routes list,
                                            // which the popup shows.
                                            var routeItems = routesResponse.Routes.Select(item => new SelectRouteItemViewModel(item));
                                            mParentVm.Routes.Clear();
                                            mParentVm.Routes.AddRange(routeItems);
                                            mParentVm.View.ShowSelectRoutePopup(() =>
                                            {
                                                mParentVm.View.ShowMenu();
                                            });
                                        }
                                        else
                                        {
                                            mMessageboxService.ShowToast("No route found");
                                        }
                                    }
                                }

                                // Ends on the My Jobs screen. Because JobClick ignores repeat
                                // taps, nothing more happens if jobs were already selected.
                                JobClickCommand.Execute();
                            }
                        }
                        else
                        {
                            mMessageboxService.ShowToast("Sign on failed");
                        }
                    }
                }
                else
                {
                    // First sign-off attempt passes null for the confirmation flag; the server may
                    // answer with IsShiftNotEnd instead of signing off.
                    DutyResponse dutyResponse = await mApiService.SignOffDuty(mParentVm.mUserInfo.UserData.ObjectID, null);
                    if (dutyResponse != null)
                    {
                        if (dutyResponse.IsShiftNotEnd == true)
                        {
                            // Asks the user to confirm an early sign-off: "Yes" retries with true
                            // and "No" does nothing. The callback shows and hides its own progress
                            // because it runs from the dialog.
                            mMessageboxService.ShowOptions(string.Empty, "Your shift has not ended yet, are you sure you want to sign off duty?", "Yes", async () =>
                            {
                                mPlatformService.ShowNetworkIndicator();
                                mProgressService.ShowProgress();

                                try
                                {
                                    dutyResponse = await mApiService.SignOffDuty(mParentVm.mUserInfo.UserData.ObjectID, true);
                                    if (dutyResponse != null)
                                    {
                                        if (dutyResponse.IsSignOnOffDutySuccessful)
                                        {
                                            if (mParentVm.View != null)
                                                mParentVm.View.HideMenu();

                                            // Going off duty keeps Sign Out Route visible while a
                                            // route is still assigned, and hides Sign In and
                                            // Switch until the user signs on again.
                                            mParentVm.mUserInfo.IsSignedOnDuty = 0;

                                            HasSignInRouteBtn = false;
                                            HasSwitchRouteBtn = false;
                                            HasSignOutRouteBtn = mParentVm.mUserInfo.Route != null;
                                            Settings.Set("KUserData", JsonConvert.SerializeObject(mParentVm.mUserInfo));
                                            mParentVm.DutyTitle = "SIGN ON DUTY";
                                            HasJobTab = false;

                                            // After sign-off the claim list becomes current, and a
                                            // new-claim screen opens on top with a null
                                            // BriefClaim.
                                            BriefClaim briefClaim = null;
                                            await ClaimClickAsync();
                                            await mNavigationService.Navigate<CreateClaimViewModel, BriefClaim>(briefClaim);

                                        }
                                        else
                                        {
                                            mMessageboxService.ShowToast("Sign off failed");
                                        }
                                    }
                                }
                                catch (SessionExpiredException)
                                {
                                    // The callback runs as its own async method, so its session
                                    // expiry is handled here rather than by the outer catch.
                                    HandleSessionExpiredAsync();
                                }

                                mPlatformService.HideNetworkIndicator();
                                mProgressService.HideProgress();
                            }, "No", () =>
                            {

                            });
                        }
                        else
                        {
                            // The server signed off directly without the shift warning, so the
                            // same local reset as the confirmed path runs.
                            if (dutyResponse.IsSignOnOffDutySuccessful)
                            {
                                if (mParentVm.View != null)
                                    mParentVm.View.HideMenu();

                                mParentVm.mUserInfo.IsSignedOnDuty = 0;

                                HasSignInRouteBtn = false;
                                HasSwitchRouteBtn = false;
                                HasSignOutRouteBtn = mParentVm.mUserInfo.Route != null;

                                Settings.Set("KUserData", JsonConvert.SerializeObject(mParentVm.mUserInfo));
                                mParentVm.DutyTitle = "SIGN ON DUTY";
                                HasJobTab = false;
                                BriefClaim briefClaim = null;
                                await ClaimClickAsync();
                                await mNavigationService.Navigate<CreateClaimViewModel, BriefClaim>(briefClaim);
                            }
                            else
                            {
                                mMessageboxService.ShowToast("Sign off failed");
                            }
                        }
                    }
                }
            }
            catch (SessionExpiredException)
            {
                // Session expiry from either API call goes to the base handler, and progress is
                // still hidden below.
                HandleSessionExpiredAsync();
            }

            mPlatformService.HideNetworkIndicator();
            mProgressService.HideProgress();
        }

        public MvxCommand SwitchRouteClickCommand =>
            mSwitchRouteClickCommand ?? (mSwitchRouteClickCommand = new MvxCommand(SwitchRouteClick));

        /// <summary>
        /// Hides the menu before the connectivity check, unlike SignOnDutyClick.
        /// </summary>
        private async void SwitchRouteClick()
        {
            if (mParentVm.View != null)
                mParentVm.View.HideMenu();

            if (!NetworkConnectivity.HasInternetAccess)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.");
                return;
            }

            mPlatformService.ShowNetworkIndicator();
            mProgressService.ShowProgress();

            try
            {
                // Fetches routes and shows the selection popup, the same flow used after signing
                // on without a route. A null response shows nothing, and a null route list shows a
                // toast.
                RoutesResponse routesResponse = await mApiService.GetRouteList(true);
                if (routesResponse != null)
                {
                    if (routesResponse.Routes != null)
                    {
                        var routeItems = routesResponse.Routes.Select(item => new SelectRouteItemViewModel(item));
                        mParentVm.Routes.Clear();
                        mParentVm.Routes.AddRange(routeItems);
                        mParentVm.View.ShowSelectRoutePopup(() =>
                        {
                            mParentVm.View.ShowMenu();
                        });
                    }
                    else
                    {
                        mMessageboxService.ShowToast("No route found");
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

        public MvxCommand SignOutRouteClickCommand =>
            mSignOutRouteClickCommand ?? (mSignOutRouteClickCommand = new MvxCommand(SignOutRouteClick));

        private async void SignOutRouteClick()
        {
            if (mParentVm.View != null)
                mParentVm.View.HideMenu();

            // When no route ID is stored, the handler does nothing beyond hiding the menu, and no
            // progress is shown.
            if (!string.IsNullOrEmpty(mParentVm.mUserInfo.RouteId))
            {
                if (!NetworkConnectivity.HasInternetAccess)
                {
                    Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.");
                    return;
                }

                mPlatformService.ShowNetworkIndicator();
                mProgressService.ShowProgress();

                try
                {
                    SignOnRouteResponse signOnRouteResponse = await mApiService.SignOutRoute(mParentVm.mUserInfo.RouteId);
                    // Local state changes only when the response reports success; otherwise no
                    // message is shown.
                    if (signOnRouteResponse != null && signOnRouteResponse.IsSignInOutRouteSuccessful)
                    {
                        // Clears all three route fields together, so later checks on Route or
                        // RouteId agree.
                        mParentVm.mUserInfo.IsSignedOnRoute = false;
                        mParentVm.mUserInfo.RouteId = "";
                        mParentVm.mUserInfo.Route = null;

                        HasSwitchRouteBtn = false;
                        HasSignOutRouteBtn = false;
                        // Sign In Route comes back only while the user is on duty, that is, when
                        // IsSignedOnDuty is 1.
                        HasSignInRouteBtn = mParentVm.mUserInfo.IsSignedOnDuty == 1;
                        // Email shows "--" once no route is assigned.
                        Email = "--";
                        Settings.Set("KUserData", JsonConvert.SerializeObject(mParentVm.mUserInfo));
                        Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Sign out route successfully");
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

        public MvxCommand LogOutClickCommand =>
            mLogOutClickCommand ?? (mLogOutClickCommand = new MvxCommand(LogOutClickAsync));

        private async void LogOutClickAsync()
        {
            if (mParentVm.View != null)
                mParentVm.View.HideMenu();

            if (!NetworkConnectivity.HasInternetAccess)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.");
                return;
            }

            mPlatformService.ShowNetworkIndicator();
            mProgressService.ShowProgress();

            try
            {
                // An expired session does not block logout: the exception is swallowed and local
                // state is cleared anyway.
                await mApiService.Logout();
            }
            catch (SessionExpiredException) { }

            mPlatformService.HideNetworkIndicator();
            mProgressService.HideProgress();

            // Clears every stored setting, including "KUserData", then shows login with the
            // navigation stack cleared so back cannot return to the main screen.
            Settings.Clear();
            var data = new PresentationData
            {
                ParentViewModel = typeof(MainViewModel),
                Option = PresentationOption.ClearStackAndShow
            };

            await mNavigationService.Navigate<LoginViewModel>(data);
        }

        /// <summary>
        /// Sets the five highlight flags together. The parameter order (job, OT request, claim,
        /// map, available job) differs from the enum; for example, (false, true, false, false,
        /// false) highlights OT request. Each caller passes exactly one true.
        /// </summary>
        private void ShowCurrentSelected(bool isJob, bool isOtRequest, bool isClaim, bool isMap, bool isAvailableJob)
        {
            JobSelected = isJob;
            OtRequestSelected = isOtRequest;
            ClaimListSelected = isClaim;
            MapScreenSelected = isMap;
            AvailableJobSelected = isAvailableJob;
        }
    }
}

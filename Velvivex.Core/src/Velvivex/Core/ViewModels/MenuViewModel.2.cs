/*
 * Drives the side menu of the main screen. Each screen command hides the menu and stops if its
 * entry is already selected. Otherwise it waits for the iOS menu animation, sets the parent's
 * title and toolbar flags, resets list filters, highlights its entry and navigates. The duty,
 * route and logout commands check connectivity, wrap their API calls in the network indicator and
 * progress, update the user info held by the parent view model and store it as JSON under
 * "KUserData" in settings. ParentVm must be assigned before any command runs, because every
 * command except the equipment-history one dereferences it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using velvivex.core.Services;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using System.Threading.Tasks;
using velvivex.core.Models;
using velvivex.core.Messengers;
using velvivex.core.Navigation;
using velvivex.core.ViewModels.Items;
using velvivex.core.Exceptions;
using Plugin.Connectivity;
using Plugin.Settings;
using Newtonsoft.Json;

namespace velvivex.core.ViewModels
{
    /// <summary>
    /// Menu state for the views to bind to: who is signed in, which entry is highlighted, which
    /// tabs and buttons are visible, and one lazily created command per menu action.
    /// </summary>
    public class MenuViewModel : BaseViewModel
    {
        #region Constructor
        public MenuViewModel(IMvxNavigationService navigationService, IMessageboxService messageboxService, IPlatformService platformService, IProgressService progressService, IApiService apiService, ICacheService cacheService) : base(navigationService, messageboxService, progressService, platformService, apiService, cacheService)
        { }
        #endregion

        #region Declaration
        /// <summary>
        /// Main view model that owns the view, title, toolbar flags, route list and user info the
        /// commands change; it is null until a caller sets ParentVm.
        /// </summary>
        private MainViewModel mParentVm;
        /// <summary>
        /// Last entry navigated to. Commands compare against it to skip a repeat tap, and the two
        /// job commands use it to refresh in place instead of navigating.
        /// </summary>
        private MenuItem mSelectedMenu;
        private string mFullName;
        private string mEmail;
        /// <summary>
        /// Highlight flags, one per entry, always written together by ShowCurrentSelected; the map
        /// flag starts true so the map entry is highlighted before any tap.
        /// </summary>
        private bool mJobSelected = false;
        private bool mAvailableJobSelected = false;
        private bool mOtRequestSelected = false;
        private bool mClaimListSelected = false;
        private bool mMapScreenSelected = true;
        /// <summary>
        /// Visibility flags for the job and map tabs and the duty and route buttons; the duty and
        /// route commands below recompute them from the user's duty and route state.
        /// </summary>
        private bool mHasJobTab;
        private bool mHasMapTab;
        private bool mHasSignOnOffDutyBtn;
        private bool mHasSwitchRouteBtn;
        private bool mHasSignInRouteBtn;
        private bool mHasSignOutRouteBtn;
        /// <summary>
        /// Backing fields for the commands; each getter creates its MvxCommand on first access and
        /// returns the same instance afterwards.
        /// </summary>
        private MvxCommand mMapClickCommand;
        private MvxCommand mClaimClickCommand;
        private MvxCommand mJobClickCommand;
        private MvxCommand mAvailableJobClickCommand;
        private MvxCommand mOtRequestClickCommand;
        private MvxCommand mEquipementMovementHistoryClickCommand;
        private MvxCommand mSignOnDutyClickCommand;
        private MvxCommand mSwitchRouteClickCommand;
        private MvxCommand mSignOutRouteClickCommand;
        private MvxCommand mLogOutClickCommand;
        #endregion

        #region Properties
        public MainViewModel ParentVm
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

        /// <summary>
        /// Setting this only records the selection and raises the change; navigation happens in the
        /// commands.
        /// </summary>
        public MenuItem SelectedMenu
        {
            get
            {
                return mSelectedMenu;
            }
            set
            {
                mSelectedMenu = value;
                RaisePropertyChanged(() => SelectedMenu);
            }
        }

        public string FullName
        {
            get
            {
                return mFullName;
            }
            set
            {
                mFullName = value;
                RaisePropertyChanged(() => FullName);
            }
        }

        public string Email
        {
            get
            {
                return mEmail;
            }
            set
            {
                mEmail = value;
                RaisePropertyChanged(() => Email);
            }
        }

        public bool JobSelected
        {
            get
            {
                return mJobSelected;
            }
            set
            {
                mJobSelected = value;
                RaisePropertyChanged(() => JobSelected);
            }
        }

        public bool AvailableJobSelected
        {
            get
            {
                return mAvailableJobSelected;
            }
            set
            {
                mAvailableJobSelected = value;
                RaisePropertyChanged(() => AvailableJobSelected);
            }
        }

        public bool OtRequestSelected
        {
            get
            {
                return mOtRequestSelected;
            }
            set
            {
                mOtRequestSelected = value;
                RaisePropertyChanged(() => OtRequestSelected);
            }
        }

        public bool ClaimListSelected
        {
            get
            {
                return mClaimListSelected;
            }
            set
            {
                mClaimListSelected = value;
                RaisePropertyChanged(() => ClaimListSelected);
            }
        }

        public bool MapScreenSelected
        {
            get
            {
                return mMapScreenSelected;
            }
            set
            {
                mMapScreenSelected = value;
                RaisePropertyChanged(() => MapScreenSelected);
            }
        }

        public bool HasJobTab
        {
            get
            {
                return mHasJobTab;
            }
            set
            {
                mHasJobTab = value;
                RaisePropertyChanged(() => HasJobTab);
            }
        }

        public bool HasMapTab
        {
            get
            {
                return mHasMapTab;
            }
            set
            {
                mHasMapTab = value;
                RaisePropertyChanged(() => HasMapTab);
            }
        }

        public bool HasSignOnOffDutyBtn
        {
            get
            {
                return mHasSignOnOffDutyBtn;
            }
            set
            {
                mHasSignOnOffDutyBtn = value;
                RaisePropertyChanged(() => HasSignOnOffDutyBtn);
            }
        }

        public bool HasSwitchRouteBtn
        {
            get
            {
                return mHasSwitchRouteBtn;
            }
            set
            {
                mHasSwitchRouteBtn = value;
                RaisePropertyChanged(() => HasSwitchRouteBtn);
            }
        }

        public bool HasSignInRouteBtn
        {
            get
            {
                return mHasSignInRouteBtn;
            }
            set
            {
                mHasSignInRouteBtn = value;
                RaisePropertyChanged(() => HasSignInRouteBtn);
            }
        }

        public bool HasSignOutRouteBtn
        {
            get
            {
                return mHasSignOutRouteBtn;
            }
            set
            {
                mHasSignOutRouteBtn = value;
                RaisePropertyChanged(() => HasSignOutRouteBtn);
            }
        }

        public MvxCommand MapClickCommand
        {
            get
            {
                return mMapClickCommand ?? (mMapClickCommand = new MvxCommand(MapClick));
            }
        }
        #endregion

        #region Command
        /// <summary>
        /// Opens the map screen. Hiding the menu comes before the selection check, so tapping the
        /// current entry just closes the menu.
        /// </summary>
        async void MapClick()
        {
            ParentVm.View?.HideMenu();
            if (SelectedMenu == MenuItem.Map)
                return;

            //wait menu toggle animation complete
            if (mPlatformService.OS == OSType.iOS)
                await Task.Delay(200);

            // The map screen shows no filter and none of the "new" buttons, so every toolbar flag
            // is cleared.
            ParentVm.Title = "MAP";
            ParentVm.HasFilter = false;
            ParentVm.HasNewClaim = false;
            ParentVm.HasNewOTRequest = false;
            ParentVm.HasNewJob = false;

            SelectedMenu = MenuItem.Map;
            ShowCurrentSelected(false, false, false, true, false);
            // Fresh claim, OT request and job filters are installed, so those lists open
            // unfiltered the next time they are shown.
            Mvx.Resolve<ICacheService>().ClaimFilter = new ClaimFilter();
            Mvx.Resolve<ICacheService>().OTRequestFilter = new OTRequestFilter();
            Presenter.JobFilter = new JobFilter();
            await mNavigationService.Navigate<MapViewModel>();
        }


        public MvxCommand ClaimClickCommand
        {
            get
            {
                return mClaimClickCommand ?? (mClaimClickCommand = new MvxCommand(ClaimClick));
            }
        }

        /// <summary>
        /// MvxCommand takes a plain action, so this starts ClaimClickAsync without awaiting it; the
        /// sign-off paths call ClaimClickAsync directly so they can await it.
        /// </summary>
        void ClaimClick()
        {
            ClaimClickAsync();
        }

        /// <summary>
        /// Opens the claim list with filter and new-claim buttons. Unlike the other entries,
        /// SelectedMenu is set before navigating, so it already reads Claim while the navigation
        /// runs.
        /// </summary>
        async Task ClaimClickAsync()
        {
            ParentVm.View?.HideMenu();
            if (SelectedMenu == MenuItem.Claim)
                return;

            //wait menu toggle animation complete
            if (mPlatformService.OS == OSType.iOS)
                await Task.Delay(200);

            ParentVm.Title = "CLAIM";
            ParentVm.HasFilter = true;
            ParentVm.HasNewClaim = true;
            ParentVm.HasNewOTRequest = false;
            ParentVm.HasNewJob = false;

            // Argument order is job, OT request, claim, map, available job, so the third flag
            // marks the claim entry.
            ShowCurrentSelected(false, false, true, false, false);

            // Only the claim and job filters are reset here; the OT request filter is kept.
            Mvx.Resolve<ICacheService>().ClaimFilter = new ClaimFilter();
            Presenter.JobFilter = new JobFilter();
            SelectedMenu = MenuItem.Claim;
            await mNavigationService.Navigate<ClaimListViewModel>();
        }

        public MvxCommand JobClickCommand
        {
            get
            {
                return mJobClickCommand ?? (mJobClickCommand = new MvxCommand(JobClick));
            }
        }

        /// <summary>
        /// Opens "My Jobs". The new-job button follows the parent's mCanHasNewJob flag instead of
        /// being fixed.
        /// </summary>
        async void JobClick()
        {
            ParentVm.View?.HideMenu();
            if (SelectedMenu == MenuItem.Job)
                return;

            //wait menu toggle animation complete
            if (mPlatformService.OS == OSType.iOS)
                await Task.Delay(200);

            ParentVm.Title = "MY JOBS";
            ParentVm.HasFilter = true;
            ParentVm.HasNewClaim = false;
            ParentVm.HasNewOTRequest = false;
            ParentVm.HasNewJob = ParentVm.mCanHasNewJob;

            // Both job entries use JobViewModel; this presenter flag tells it which list to show.
            Presenter.IsAvailableJobTab = false;

            ShowCurrentSelected(true, false, false, false, false);

            // Coming from Available Jobs, JobViewModel is already on screen, so a Refresh message
            // tagged "Job" is published instead of a second navigation. Example: Available Jobs to
            // My Jobs publishes the message; Map to My Jobs navigates.
            if (SelectedMenu == MenuItem.AvailableJob)
                Mvx.Resolve<IMvxMessenger>().Publish(new UpdateDataMessage<Job>(this, UpdateType.Refresh, null, "Job"));
            else
                await mNavigationService.Navigate<JobViewModel>();

            // Set last on purpose: the check above must still see the previous entry.
            SelectedMenu = MenuItem.Job;
        }

        public MvxCommand AvailableJobClickCommand
        {
            get
            {
                return mAvailableJobClickCommand ?? (mAvailableJobClickCommand = new MvxCommand(AvailableJobClickAsync));
            }
        }

        /// <summary>
        /// Mirror of JobClick for the available-jobs list; it sets the presenter flag to true and
        /// uses "AvailableJob" as the refresh tag.
        /// </summary>
        async void AvailableJobClickAsync()
        {
            ParentVm.View?.HideMenu();
            if (SelectedMenu == MenuItem.AvailableJob)
                return;

            //wait menu toggle animation complete
            if (mPlatformService.OS == OSType.iOS)
                await Task.Delay(200);

            ParentVm.Title = "AVAILABLE JOBS";
            ParentVm.HasFilter = true;
            ParentVm.HasNewClaim = false;
            ParentVm.HasNewOTRequest = false;
            ParentVm.HasNewJob = ParentVm.mCanHasNewJob;

            Presenter.IsAvailableJobTab = true;

            ShowCurrentSelected(false, false, false, false, true);

            // Coming from My Jobs, the shared JobViewModel is refreshed in place; from any other
            // entry it is navigated to.
            if (SelectedMenu == MenuItem.Job)
                Mvx.Resolve<IMvxMessenger>().Publish(new UpdateDataMessage<Job>(this, UpdateType.Refresh, null, "AvailableJob"));
            else
                await mNavigationService.Navigate<JobViewModel>();

            SelectedMenu = MenuItem.AvailableJob;
        }

        public MvxCommand OtRequestClickCommand
        {
            get
            {
                return mOtRequestClickCommand ?? (mOtRequestClickCommand = new MvxCommand(OtRequestClick));
            }
        }

        /// <summary>
        /// Opens the OT request list. HasNewOTRequest is not cleared here; it is only set to true
        /// below, while every other screen command sets it to false.
        /// </summary>
        async void OtRequestClick()
        {
            ParentVm.View?.HideMenu();
            if (SelectedMenu == MenuItem.OtRequest)
                return;

            //wait menu toggle animation complete
            if (mPlatformService.OS == OSType.iOS)
                await Task.Delay(200);

            ParentVm.Title = "OT REQUEST";
            ParentVm.HasFilter = true;
            ParentVm.HasNewClaim = false;
            ParentVm.HasNewJob = false;

            // Reads the stored user JSON, with an empty string as the default when nothing is
            // stored; a null result skips the role check and leaves the button as it was.
            var data = JsonConvert.DeserializeObject<UserInfo>(CrossSettings.Current.GetValueOrDefault("KUserData", ""));
            if (data != null)
            {
                // The create button is shown unless the user has exactly one role and that role is
                // WORKTECHNICIAN. Example: [WORKTECHNICIAN] hides it, [WORKTECHNICIAN, another
                // role] shows it, and an empty role list (count 0) shows it.
                if (data.UserRoles.Count != 1 || !data.UserRoles.Any(item => item.RoleCode.Equals("WORKTECHNICIAN")))
                {
                    ParentVm.HasNewOTRequest = true;
                }
            }

            ShowCurrentSelected(false, true, false, false, false);

            // Resets the OT request and job filters, leaving the claim filter as it is.
            Mvx.Resolve<ICacheService>().OTRequestFilter = new OTRequestFilter();
            Presenter.JobFilter = new JobFilter();
            SelectedMenu = MenuItem.OtRequest;
            await mNavigationService.Navigate<OtRequestViewModel>();
        }

        public MvxCommand EquipementMovementHistoryClickCommand
        {
            get
            {
                return mEquipementMovementHistoryClickCommand ?? (mEquipementMovementHistoryClickCommand = new MvxCommand(EquipementMovementHistoryClick));
            }
        }

        /// <summary>
        /// Pushes the history screen without hiding the menu, changing the selection or awaiting
        /// the navigation.
        /// </summary>
        void EquipementMovementHistoryClick()
        {
            mNavigationService.Navigate<EquipmentMovementHistoryViewModel>();
        }

        public MvxCommand SignOnDutyClickCommand
        {
            get
            {
                return mSignOnDutyClickCommand ?? (mSignOnDutyClickCommand = new MvxCommand(SignOnDutyClick));
            }
        }

        /// <summary>
        /// Toggles duty. The current DutyTitle text decides the direction: "SIGN ON DUTY" signs on,
        /// and any other title signs off.
        /// </summary>
        async void SignOnDutyClick()
        {
            // Connectivity is checked before anything visible changes, so an offline tap only
            // shows a toast.
            if (!CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }

            mPlatformService.ShowNetworkIndicator();
            // If progress cannot be shown, the command stops before any API call.
            if (!mProgressService.ShowProgress())
                return;

            try
            {
                if (ParentVm.DutyTitle.Equals("SIGN ON DUTY"))
                {
                    // Sends the user id with longitude then latitude; an unknown location is sent
                    // as 0 through GetValueOrDefault.
                    var result = await mApiService.SignOnDuty(ParentVm.mUserInfo.UserData.ObjectID, Presenter.LocationLng.GetValueOrDefault(), Presenter.LocationLat.GetValueOrDefault());
                    if (result != null)
                    {
                        if (result.IsSignOnOffDutySuccessful)
                        {
                            // The duty state is only updated while the view exists; with no view,
                            // a successful sign-on leaves the menu and stored user info unchanged.
                            if (ParentVm.View != null)
                            {
                                ParentVm.DutyTitle = "SIGN OFF DUTY";
                                ParentVm.View.HideMenu();
                                HasJobTab = true;
                                // After sign-on, a user without a route sees only Sign In Route,
                                // and a user with a route sees Switch and Sign Out Route; the
                                // updated user info is then saved.
                                ParentVm.mUserInfo.IsSignedOnDuty = 1;
                                HasSignInRouteBtn = ParentVm.mUserInfo.Route == null;
                                HasSwitchRouteBtn = ParentVm.mUserInfo.Route != null;
                                HasSignOutRouteBtn = ParentVm.mUserInfo.Route != null;
                                CrossSettings.Current.AddOrUpdateValue("KUserData", JsonConvert.SerializeObject(ParentVm.mUserInfo));

                                // With no route yet, the route list is fetched and the selection
                                // popup is opened; closing the popup reopens the menu through the
                                // callback.
                                if (ParentVm.mUserInfo.Route == null)
                                {
                                    var routes = await mApiService.GetRouteList(true);
                                    if (routes != null)
                                    {
                                        if (routes.Routes != null)
                                        {
                                            // Each route is wrapped in a selectable item, and the
                                            // parent's list is cleared before the new items are
                                            // added, so it holds only this result.
                                            var rs = routes.Routes.Select(item => new SelectRouteItemViewModel(item));
                                            ParentVm.Routes.Clear();
                                            ParentVm.Routes.AddRange(rs);
                                            ParentVm.View.ShowSelectRoutePopup(() => ParentVm.View.ShowMenu());
                                        }
                                        else
                                        {
                                            mMessageboxService.ShowToast("No route found", 1500);
                                        }
                                    }
                                }

                                // Finishes by switching to My Jobs through the same command the
                                // menu uses.
                                JobClickCommand.Execute();
                            }
                        }
                        else
                        {
                            mMessageboxService.ShowToast("Sign on failed", 1500);
                        }
                    }
                }
                else
                {
                    // The first sign-off call is made without the second argument; the server
                    // answers IsShiftNotEnd when the shift is still running, and the user must
                    // confirm.
                    var result = await mApiService.SignOffDuty(ParentVm.mUserInfo.UserData.ObjectID);
                    if (result != null)
                    {
                        if (result.IsShiftNotEnd == true)
                        {
                            // On "Yes", the call is repeated with true to sign off anyway. The
                            // callback shows and hides its own indicator and progress, because the
                            // outer steps hide theirs when they finish.
                            mMessageboxService.ShowOptions("", "Your shift has not ended yet, are you sure you want to sign off duty?",
                                                           "Yes", async () =>
                                                           {
                                                               mPlatformService.ShowNetworkIndicator();
                                                               if (!mProgressService.ShowProgress())
                                                                   return;

                                                               try
                                                               {
                                                                   result = await mApiService.SignOffDuty(ParentVm.mUserInfo.UserData.ObjectID, true);
                                                                   if (result != null)
                                                                   {
                                                                       if (result.IsSignOnOffDutySuccessful)
                                                                       {
                                                                           ParentVm.View?.HideMenu();
                                                                           // After sign-off, both route-entry buttons are
                                                                           // hidden and Sign Out Route stays only while a route
                                                                           // is still assigned; the job tab is hidden and the
                                                                           // title flips back to "SIGN ON DUTY".
                                                                           ParentVm.mUserInfo.IsSignedOnDuty = 0;
                                                                           HasSignInRouteBtn = false;
                                                                           HasSwitchRouteBtn = false;
                                                                           HasSignOutRouteBtn = ParentVm.mUserInfo.Route != null;
                                                                           CrossSettings.Current.AddOrUpdateValue("KUserData", JsonConvert.SerializeObject(ParentVm.mUserInfo));

                                                                           ParentVm.DutyTitle = "SIGN ON DUTY";
                                                                           HasJobTab = false;

                                                                           // The claim list is awaited first so the
                                                                           // create-claim screen is pushed on top of it; the
                                                                           // BriefClaim argument is null.
                                                                           var item = default(BriefClaim);
                                                                           await ClaimClickAsync();
                                                                           await mNavigationService.Navigate<CreateClaimViewModel, BriefClaim>(item);
                                                                       }
                                                                       else
                                                                       {
                                                                           mMessageboxService.ShowToast("Sign off failed", 1500);
                                                                       }
                                                                   }
                                                               }
                                                               catch (SessionExpiredException)
                                                               {
                                                                   HandleSessionExpiredAsync();
                                                               }

                                                               mPlatformService.HideNetworkIndicator();
                                                               mProgressService.HideProgress();
                                                           },
                                                           "No", () => { });
                        }
                        else
                        {
                            // Sign-off with no shift warning: same state changes and claim flow as
                            // the confirmed path.
                            if (result.IsSignOnOffDutySuccessful)
                            {
                                ParentVm.View?.HideMenu();
                                ParentVm.mUserInfo.IsSignedOnDuty = 0;
                                HasSignInRouteBtn = false;
                                HasSwitchRouteBtn = false;
                                HasSignOutRouteBtn = ParentVm.mUserInfo.Route != null;
                                CrossSettings.Current.AddOrUpdateValue("KUserData", JsonConvert.SerializeObject(ParentVm.mUserInfo));

                                ParentVm.DutyTitle = "SIGN ON DUTY";
                                HasJobTab = false;
                                var item = default(BriefClaim);
                                await ClaimClickAsync();
                                await mNavigationService.Navigate<CreateClaimViewModel, BriefClaim>(item);
                            }
                            else
                            {
                                mMessageboxService.ShowToast("Sign off failed", 1500);
                            }
                        }
                    }
                }
            }
            catch (SessionExpiredException)
            {
                // Only SessionExpiredException is caught, and its handler is started without being
                // awaited; either way control reaches the cleanup below.
                HandleSessionExpiredAsync();
            }

            // Indicator and progress are hidden after a success, a failure toast or a session
            // expiry.
            mPlatformService.HideNetworkIndicator();
            mProgressService.HideProgress();
        }

        public MvxCommand SwitchRouteClickCommand
        {
            get
            {
                return mSwitchRouteClickCommand ?? (mSwitchRouteClickCommand = new MvxCommand(SwitchRouteClick));
            }
        }

        /// <summary>
        /// Reloads the route list and opens the selection popup. Unlike sign-on, the menu is hidden
        /// before the connectivity check.
        /// </summary>
        async void SwitchRouteClick()
        {
            ParentVm.View?.HideMenu();
            if (!CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }

            mPlatformService.ShowNetworkIndicator();
            if (!mProgressService.ShowProgress())
                return;

            try
            {
                var result = await mApiService.GetRouteList(true);
                if (result != null)
                {
                    if (result.Routes != null)
                    {
                        var rs = result.Routes.Select(item => new SelectRouteItemViewModel(item));
                        // The parent's route list is replaced, not merged, and the popup reopens
                        // the menu when it closes.
                        ParentVm.Routes.Clear();
                        ParentVm.Routes.AddRange(rs);
                        ParentVm.View.ShowSelectRoutePopup(() => ParentVm.View.ShowMenu());
                    }
                    else
                    {
                        mMessageboxService.ShowToast("No route found", 1500);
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

        public MvxCommand SignOutRouteClickCommand
        {
            get
            {
                return mSignOutRouteClickCommand ?? (mSignOutRouteClickCommand = new MvxCommand(SignOutRouteClick));
            }
        }

        /// <summary>
        /// Signs out of the current route; it returns silently when the user info holds no route
        /// id.
        /// </summary>
        async void SignOutRouteClick()
        {
            ParentVm.View?.HideMenu();
            if (string.IsNullOrEmpty(ParentVm.mUserInfo.RouteId))
                return;
            
            if (!CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }

            mPlatformService.ShowNetworkIndicator();
            if (!mProgressService.ShowProgress())
                return;

            try
            {
                var result = await mApiService.SignOutRoute(ParentVm.mUserInfo.RouteId);
                if (result != null)
                {
                    if (result.IsSignInOutRouteSuccessful)
                    {
                        // All three route fields are cleared together so the stored user info
                        // shows no route.
                        ParentVm.mUserInfo.IsSignedOnRoute = false;
                        ParentVm.mUserInfo.RouteId = "";
                        ParentVm.mUserInfo.Route = null;

                        HasSwitchRouteBtn = false;
                        HasSignOutRouteBtn = false;
                        // Sign In Route comes back only while on duty, when IsSignedOnDuty is 1.
                        HasSignInRouteBtn = ParentVm.mUserInfo.IsSignedOnDuty == 1;

                        // Email is reset to the "--" placeholder when the route is signed out.
                        Email = "--";

                        // The cleared route state is saved before the success toast.
                        CrossSettings.Current.AddOrUpdateValue("KUserData", JsonConvert.SerializeObject(ParentVm.mUserInfo));
                        Mvx.Resolve<IMessageboxService>().ShowToast("Sign out route successfully", 1500);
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

        public MvxCommand LogOutClickCommand
        {
            get
            {
                return mLogOutClickCommand ?? (mLogOutClickCommand = new MvxCommand(LogOutClickAsync));
            }
        }

        /// <summary>
        /// Logs out on the server, then clears local state and returns to login.
        /// </summary>
        async void LogOutClickAsync()
        {
            ParentVm.View?.HideMenu();
            if (!CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }

            mPlatformService.ShowNetworkIndicator();
            if (!mProgressService.ShowProgress())
                return;

            try
            {
                // A session-expired error is ignored because the user is logging out anyway.
                await mApiService.Logout();
            }
            catch (SessionExpiredException)
            {
                //Do nothing
            }

            mPlatformService.HideNetworkIndicator();
            mProgressService.HideProgress();

            // Removes every stored setting, including the "KUserData" user JSON.
            CrossSettings.Current.Clear();

            // Asks the presenter to clear the navigation stack and show the login screen, so back
            // navigation cannot return to the menu.
            var clearStackData = new PresentationData()
            { 
                ParentViewModel = typeof(MainViewModel),
                Option = PresentationOption.ClearStackAndShow
            };

            await mNavigationService.Navigate<LoginViewModel>(clearStackData);
        }
        #endregion

        #region Private method
        /// <summary>
        /// Writes all five highlight flags in one call; with one true argument, only that entry is
        /// highlighted. Order is job, OT request, claim, map, available job, which differs from the
        /// field order.
        /// </summary>
        void ShowCurrentSelected(bool isJob, bool isOtRequest, bool isClaim, bool isMap, bool isAvailableJob)
        {
            JobSelected = isJob;
            OtRequestSelected = isOtRequest;
            ClaimListSelected = isClaim;
            MapScreenSelected = isMap;
            AvailableJobSelected = isAvailableJob;
        }
        #endregion
    }
}

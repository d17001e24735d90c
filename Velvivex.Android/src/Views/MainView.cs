/*
 * Hosts the main screen: a drawer menu, a route-selection dialog, fragment navigation and fused
 * location tracking. Init finds the drawer and buttons and registers the support fragment manager
 * with the presenter. It builds the Play Services client only when Play Services is available. The
 * client connects in OnStart, and OnConnected calls RequestUpdateLocations. That method either
 * asks for location permission, whose result calls it again, or registers this activity for
 * updates. Each update goes to the view model and may recentre the map fragment. Drawer and dialog
 * methods wrap their work in RunOnUiThread.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Common;
using Android.Gms.Common.Apis;
using Android.Gms.Location;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using AndroidX.DrawerLayout.Widget;
using AndroidX.Fragment.App;
using Velvivex.Android.Extensions;
using Velvivex.Android.Views.Dialogs;
using Velvivex.Android.Views.Fragments;
using Velvivex.Core.Services;
using Velvivex.Core.ViewModels;
using Google.Android.Material.Navigation;
using MvvmCross;
using MvvmCross.Platforms.Android.Presenters;
using Android.Content.Res;
using GoogleLocation = Android.Locations.Location;
namespace Velvivex.Android.Views
{
    [Activity(Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.SensorPortrait, WindowSoftInputMode = SoftInput.StateHidden, LaunchMode = LaunchMode.SingleTop)]
    public class MainView : BaseView<MainViewModel>,
        IMainView,
        GoogleApiClient.IConnectionCallbacks,
        GoogleApiClient.IOnConnectionFailedListener,
        ILocationListener
    {
        /// <summary>
        /// Request code used when asking for location permission and checked again in
        /// OnRequestPermissionsResult.
        /// </summary>
        public const int MY_PERMISSIONS_REQUEST_LOCATION = 11;
        /// <summary>
        /// Stays null when Play Services is unavailable, which is why OnStart and OnDestroy check
        /// it before use.
        /// </summary>
        private GoogleApiClient apiClient;
        /// <summary>
        /// Created once in Init and reconfigured each time RequestUpdateLocations runs.
        /// </summary>
        private LocationRequest locRequest;
        public static ApiService mApiService = null;
        public int intervalTrackingLocation = 0;
        DrawerLayout drawer;
        ViewGroup menu;
        /// <summary>
        /// Holds the most recently shown route dialog so that HideSelectRoutePopup can dismiss it.
        /// </summary>
        SelectRouteDialog selectRouteDialog;

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            ViewModel.View = this;
            SetContentView(Resource.Layout.main_view);
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Init();
        }

        public override void OnBackPressed()
        {
            // Back sends the whole task to the background instead of finishing this activity, so
            // location tracking keeps its connection.
            MoveTaskToBack(true);
        }

        protected override void OnStart()
        {
            base.OnStart();
            // Connect is called on every start; when the connection completes, OnConnected begins
            // the location setup.
            if (apiClient != null)
                apiClient.Connect();
        }

        protected override void OnDestroy()
        {
            // Updates are removed before disconnecting, and only while still connected.
            if (apiClient != null && apiClient.IsConnected)
            {
                LocationServices.FusedLocationApi.RemoveLocationUpdates(apiClient, this);
                apiClient.Disconnect();
            }

            base.OnDestroy();
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            if (requestCode == MY_PERMISSIONS_REQUEST_LOCATION)
            {
                // An empty result array counts as a denial, so a cancelled permission request
                // leads to the login screen.
                if (grantResults.Length > 0 && grantResults[0] == Permission.Granted)
                {
                    //Permission was granted
                    RequestUpdateLocations();
                }
                else
                {
                    //Permission denied
                    var i = new Intent(ApplicationContext, typeof(LoginView));
                    // A denial opens LoginView in a new activity start.
                    StartActivity(i);
                }
            }
        }

        public void OnConnected(Bundle connectionHint)
        {
            this.RequestUpdateLocations();
        }

        /// <summary>
        /// Suspension and connection failure are left unhandled, so they produce no retry or
        /// message here.
        /// </summary>
        public void OnConnectionSuspended(int cause)
        {
        }

        public void OnConnectionFailed(ConnectionResult result)
        {
        }

        public void OnLocationChanged(GoogleLocation location)
        {
            if (location != null)
            {
                this.ViewModel.UpdateLocation(location.Latitude, location.Longitude);
                // The map fragment is found by the tag "abc"; it is recentred only when it exists,
                // is a MapFragment and is not detached.
                var fragment = this.SupportFragmentManager.FindFragmentByTag("abc");
                if (fragment is MapFragment fragment1 && !fragment1.IsDetached)
                {
                    fragment1.MoveToCurrentLocationIfNeed();
                }
            }
        }

        public void ShowMenu()
        {
            RunOnUiThread(() =>
            {
                // The open-state check makes repeated calls harmless; RunOnUiThread lets the view
                // model call this from any thread.
                if (!this.drawer.IsDrawerOpen(this.menu))
                {
                    this.drawer.OpenDrawer(this.menu);
                }
            });
        }

        public void HideMenu()
        {
            RunOnUiThread(() =>
            {
                if (this.drawer.IsDrawerOpen(this.menu))
                {
                    this.drawer.CloseDrawer(this.menu);
                }
            });
        }

        public void ShowSelectRoutePopup(Action cancelAction)
        {
            RunOnUiThread(() =>
            {
                // Each call creates a new dialog sharing this activity's view model and replaces
                // the stored reference, so only the latest dialog can be hidden later.
                selectRouteDialog = new SelectRouteDialog { ViewModel = ViewModel };
                selectRouteDialog.OnCancelAction = cancelAction;
                selectRouteDialog.Show(SupportFragmentManager, "SelectRouteDialog");
            });
        }

        public void HideSelectRoutePopup()
        {
            RunOnUiThread(() =>
            {
                // Does nothing if no dialog has been shown yet.
                if (selectRouteDialog != null)
                {
                    selectRouteDialog.Dismiss();
                }
            });
        }

        public void Init()
        {
            // Find UI components
            drawer = FindViewById<DrawerLayout>(Resource.Id.drawer);
            menu = FindViewById<ViewGroup>(Resource.Id.main_container_menu);

            // Apply effects
            new List<View>
            {
                // These twelve buttons all receive the same pressed-state filter in one call.
                FindViewById(Resource.Id.main_container_scan_button),
                FindViewById(Resource.Id.main_container_route_button),
                FindViewById(Resource.Id.main_container_settings_button),
                FindViewById(Resource.Id.main_container_about_button),
                FindViewById(Resource.Id.main_container_instruction_button),
                FindViewById(Resource.Id.main_container_arrow_button),
                FindViewById(Resource.Id.main_container_summary_button),
                FindViewById(Resource.Id.main_container_button),
                FindViewById(Resource.Id.main_container_my_job_button),
                FindViewById(Resource.Id.main_container_alarm_button),
                FindViewById(Resource.Id.main_container_draw_button),
                FindViewById(Resource.Id.main_container_finish_button)
            }.SetButtonEffectsByFilter("#66000000");

            ((DroidPresenter)Mvx.IoCProvider.Resolve<IMvxAndroidViewPresenter>())
                .RegisterFragmentManager(SupportFragmentManager, ViewModel);

            // Set up Google Play Services and location updates
            if (IsGooglePlayServicesInstalled())
            {
                // This activity serves as both the connection callback and the failure listener.
                apiClient = new GoogleApiClient.Builder(this, this, this)
                    .AddApi(LocationServices.API)
                    .Build();

                locRequest = new LocationRequest();
            }
            else
            {
                // Without Play Services, no client is created and the dialog's OK button finishes
                // the activity.
                new AlertDialog.Builder(this)
                    .SetMessage("Google Play Services is not installed. Please install it and open app again!")
                    .SetNeutralButton("OK", (sender, args) => { Finish(); })
                    .Create()
                    .Show();
            }
        }

        bool IsGooglePlayServicesInstalled()
        {
            int queryResult = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this);

            // On success it returns true. User-resolvable problems are logged with their error
            // text, other failures are not logged, and every non-success case returns false.
            if (queryResult == ConnectionResult.Success)
            {
                global::Android.Util.Log.Info(Class.Name, "Google Play Services is installed on this device.");
                return true;
            }

            if (GoogleApiAvailability.Instance.IsUserResolvableError(queryResult))
            {
                string errorString = GoogleApiAvailability.Instance.GetErrorString(queryResult);
                global::Android.Util.Log.Error(Class.Name, "There is a problem with Google Play Services on this device: {0} - {1}",
                        queryResult, errorString);
            }

            return false;
        }

        /// <summary>
        /// Async void, called from OnConnected and from a granted permission result; it awaits the
        /// view model for the tracking interval.
        /// </summary>
        private async void RequestUpdateLocations()
        {
            // Check if the app has permissions for location access, if not asks for permissions
            if (ContextCompat.CheckSelfPermission(this, global::Android.Manifest.Permission.AccessFineLocation) != Permission.Granted)
            {
                // Returns straight after asking; the answer arrives in OnRequestPermissionsResult,
                // which calls this method again when permission is granted.
                ActivityCompat.RequestPermissions
                    (
                        this,
                        new String[] { global::Android.Manifest.Permission.AccessFineLocation },
                        MY_PERMISSIONS_REQUEST_LOCATION
                    );
                return;
            }
            // If the client is not yet connected, it only logs, because OnConnected will call this
            // method once the connection exists.
            if (apiClient.IsConnected)
            {
                locRequest.SetPriority(LocationRequest.PriorityHighAccuracy);
                var interval = await ViewModel.GetMapTrackingInterval();
                if (interval != null && interval > 0)
                {
                    // The interval from the view model is treated as minutes and converted to
                    // milliseconds. A value of 2 gives 2 × 60 × 1000 = 120000 ms, used for the
                    // fastest interval, the regular interval and the maximum wait.
                    var newInterval = ((int)interval * 60 * 1000);
                    locRequest.SetFastestInterval(newInterval);
                    locRequest.SetInterval(newInterval);
                    locRequest.SetMaxWaitTime(newInterval);
                }
                else
                {
                    // With no positive interval, updates use a 300000 ms interval and are also
                    // limited to moves of at least 15 meters; no maximum wait is set on this path.
                    var newInterval = 5 * 60 * 1000; //5 minutes
                    locRequest.SetFastestInterval(newInterval);
                    locRequest.SetInterval(newInterval);
                    locRequest.SetSmallestDisplacement(15.0f); // 15 meters
                }
                // Registers this activity as the listener, so updates arrive in OnLocationChanged
                // until OnDestroy removes them.
                LocationServices.FusedLocationApi.RequestLocationUpdates(apiClient, locRequest, this);
            }
            else
                Log.Info("LocationClient", "Please wait for Client to connect");
        }
    }
}

/*
 * Main activity bound to MainViewModel. It hosts a drawer menu and a route-selection dialog that
 * the view model can open and close, and it passes device locations to the view model. On creation
 * it styles its buttons and registers its fragment manager with the presenter. When Google Play
 * Services is available, it also builds a location client that connects in OnStart. Location
 * updates start only when the client is connected and fine-location permission is granted:
 * OnConnected and a granted permission result both lead into RequestUpdateLocations, and a denied
 * permission opens the login screen.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Common;
using Android.Gms.Common.Apis;
using Android.Gms.Location;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using velvivex.core.ViewModels;
using velvivex.core.Configs;
using velvivex.droid.Views.Fragments;
using BelmeTra.Droid.Views.Fragments;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;
using System;
using System.Timers;
using System.Collections.Generic;
using HockeyApp.Android;
using BelmeTra.Droid;
using BelmeTra.Droid.Extensions;
using velvivex.droid.Views.Dialogs;
using velvivex.droid.Extensions;
using MvvmCross.Droid.Views;

namespace velvivex.droid.Views
{
    [Activity(
        Theme = "@style/AppTheme",
        LaunchMode = Android.Content.PM.LaunchMode.SingleTask,
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait,
        WindowSoftInputMode = SoftInput.StateHidden)]
    public class MainView : BaseView<MainViewModel>, IMainView,
        GoogleApiClient.IConnectionCallbacks,
        GoogleApiClient.IOnConnectionFailedListener,
        ILocationListener
    {
        /// <summary>
        /// Request code passed to RequestPermissions and matched in OnRequestPermissionsResult to
        /// recognise the location permission reply.
        /// </summary>
        public const int MY_PERMISSIONS_REQUEST_LOCATION = 11;
        /// <summary>
        /// Stays null when Play Services is missing, so OnStart and OnDestroy check for null before
        /// using it.
        /// </summary>
        GoogleApiClient apiClient;
        LocationRequest locRequest;
        DrawerLayout drawer;
        ViewGroup menu;
        /// <summary>
        /// Holds the most recently shown dialog so that HideSelectRoutePopup can dismiss it.
        /// </summary>
        SelectRouteDialog selectRouteDialog;
        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            ViewModel.View = this;
            SetContentView(Resource.Layout.MainView);
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Init();
        }

        public override void OnBackPressed()
        {
            // Back sends the whole task to the background instead of finishing this activity, so
            // the main screen stays alive.
            MoveTaskToBack(true);
        }

        protected override void OnStart()
        {
            base.OnStart();
            if (apiClient != null)
            {
                // Connecting is asynchronous; OnConnected fires once it completes and starts the
                // location requests.
                apiClient.Connect();
            }
        }

        protected override void OnDestroy()
        {
            // Location updates can only be removed from a connected client, hence the IsConnected
            // check.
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

            if (requestCode == MainView.MY_PERMISSIONS_REQUEST_LOCATION)
            {
                // An empty grantResults array means the request was cancelled, so it is treated
                // like a denial.
                if (grantResults.Length > 0 && grantResults[0] == Permission.Granted)
                {
                    this.RequestUpdateLocations();
                }
                else
                {
                    //Show login screen when don't permission
                    var intent = new Intent(ApplicationContext, typeof(LoginView));
                    StartActivity(intent);
                }
            }
            
        }

        #region IConnectionCallbacks
        public void OnConnected(Bundle connectionHint)
        {
            this.RequestUpdateLocations();
        }

        public void OnConnectionSuspended(int cause)
        {

        }
        #endregion

        #region IOnConnectionFailedListener
        public void OnConnectionFailed(Android.Gms.Common.ConnectionResult result)
        {
            
        }
        #endregion

        #region ILocationListener
        public void OnLocationChanged(Location location)
        {
            if (location != null)
            {
                ViewModel.UpdateLocation(location.Latitude, location.Longitude);
                // Only the fragment under the tag "abc" is checked; the map re-centres only when
                // that fragment is a MapFragment that is not detached.
                var fragment = SupportFragmentManager.FindFragmentByTag("abc");
                if ((fragment is MapFragment) && (fragment.IsDetached == false))
                {
                    ((MapFragment)fragment).MoveToCurrentLocationIfNeed();
                }
            }
        }

        public void ShowMenu()
        {
            // The drawer calls are sent to the UI thread so the view model can call these methods
            // from any thread; the IsDrawerOpen check skips opening a drawer that is already open.
            this.RunOnUiThread(() => 
            {
                if (!drawer.IsDrawerOpen(menu))
                {
                    drawer.OpenDrawer(menu);
                }
            });
        }

        public void HideMenu()
        {
            this.RunOnUiThread(() => 
            {
                if (drawer.IsDrawerOpen(menu))
                {
                    drawer.CloseDrawer(menu);
                }
            });
        }

        public void ShowSelectRoutePopup(Action cancelAction)
        {
            this.RunOnUiThread(() => 
            {
                // Each call creates a new dialog and overwrites the field, so HideSelectRoutePopup
                // dismisses only the latest one; cancelAction is handed to the dialog as its
                // OnCancelAction.
                selectRouteDialog = new SelectRouteDialog();
                selectRouteDialog.ViewModel = ViewModel;
                selectRouteDialog.OnCancelAction = cancelAction;
                selectRouteDialog.Show(SupportFragmentManager, "SelectRouteDialog");
            });
        }

        public void HideSelectRoutePopup()
        {
            this.RunOnUiThread(() => 
            {
                // The field is null until the first ShowSelectRoutePopup, so hiding before any
                // show does nothing.
                if (selectRouteDialog != null)
                {
                    selectRouteDialog.Dismiss();
                }
            });
        }
        #endregion

        public void Init()
        {
            drawer = FindViewById<DrawerLayout>(Resource.Id.drawer);
            menu = FindViewById<ViewGroup>(Resource.Id.menu);

            var allBtns = new List<View>();
            allBtns.Add(FindViewById(Resource.Id.btnMenu));
            allBtns.Add(FindViewById(Resource.Id.btnCreateClaim));
            allBtns.Add(FindViewById(Resource.Id.btnCreateCallback));
            allBtns.Add(FindViewById(Resource.Id.btnCreateNonbillable));
            allBtns.Add(FindViewById(Resource.Id.btnAssetWorkOrder));
            allBtns.Add(FindViewById(Resource.Id.btnCallin));
            allBtns.Add(FindViewById(Resource.Id.btnCreateReport));
            allBtns.Add(FindViewById(Resource.Id.btnSearchAssets));
            allBtns.Add(FindViewById(Resource.Id.ibFilter));
            allBtns.Add(FindViewById(Resource.Id.ibRefresh));
            allBtns.Add(FindViewById(Resource.Id.btnCurrentLocation));
            allBtns.SetButtonEffectsByFilter();

            // The resolved presenter must be a DroidPresenter, otherwise this cast throws.
            var viewPresenter = (DroidPresenter)Mvx.Resolve<IMvxAndroidViewPresenter>();
            viewPresenter.RegisterFragmentManager(this.SupportFragmentManager, this.ViewModel);

            if (IsGooglePlayServicesInstalled())
            {
                apiClient = new GoogleApiClient.Builder(this, this, this)
                .AddApi(LocationServices.API)
                .Build();
                // The request is only configured later, in RequestUpdateLocations, once permission
                // and connection are in place.
                locRequest = new LocationRequest();
            }
            else
            {
                // Google Play Services is not installed
                // User must do this manually 
                new AlertDialog.Builder(this)
                .SetMessage("Google Play Services is not installed. Please install it and open app again!")
                .SetNeutralButton("OK", (sender, args) => 
                {
                    // Without Play Services, OK closes the activity and apiClient stays null.
                    Finish();
                }).Create().Show();
            }
        }

        bool IsGooglePlayServicesInstalled()
        {
            int queryResult = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this);
            if (queryResult == ConnectionResult.Success)
            {
                Log.Info(Class.Name, "Google Play Services is installed on this device.");
                return true;
            }

            // The error is logged only when the user can resolve it; any non-success result
            // returns false either way.
            if (GoogleApiAvailability.Instance.IsUserResolvableError(queryResult))
            {
                string errorString = GoogleApiAvailability.Instance.GetErrorString(queryResult);
                Log.Error(Class.Name, "There is a problem with Google Play Services on this device: {0} - {1}", queryResult, errorString);
            }

            return false;
        }

        private void RequestUpdateLocations()
        {
            
            // Without permission, the system prompt is shown and its answer arrives in
            // OnRequestPermissionsResult, which calls this method again when the permission is
            // granted.
            if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.AccessFineLocation) != Permission.Granted)
            {
                ActivityCompat.RequestPermissions(this, new string[] { Android.Manifest.Permission.AccessFineLocation }, MainView.MY_PERMISSIONS_REQUEST_LOCATION);
            }
            else
            {
                // If the client is not connected yet, nothing is requested here; OnConnected calls
                // this method again once the connection is up.
                if (apiClient.IsConnected)
                {
                    locRequest.SetPriority(LocationRequest.PriorityHighAccuracy);
                    // 1000 * 60 * 5 = 300,000 ms, so updates arrive at most every five minutes,
                    // and only after the device has moved at least 15 metres.
                    int Interval = 1000 * 60 * 5;
                    locRequest.SetFastestInterval(Interval);
                    locRequest.SetInterval(Interval);
                    locRequest.SetSmallestDisplacement(15);

                    LocationServices.FusedLocationApi.RequestLocationUpdates(apiClient, locRequest, this);
                }
                else
                {
                    Log.Info("LocationClient", "Please wait for Client to connect");
                }
            }
        }

    }
}

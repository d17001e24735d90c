/*
 * Shows searched technicians as map pins and opens a detail dialog when one is tapped. Init asks
 * the child SupportMapFragment for the map and subscribes to Technicians changes. OnMapReady then
 * stores the map, centers it on the cached location and draws any technicians already loaded. Each
 * pin's title carries the technician's UserID, which is how a tap is matched back to its list
 * entry. The movedToCurrentLocation flag limits automatic centering to once, so later camera moves
 * requested through IMapView are not overridden.
 */
using System;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Views;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platform;
using MvvmCross.Binding.Droid.BindingContext;
using velvivex.core.Services;
using velvivex.core.ViewModels;
using System.Linq;
using velvivex.core.Models;
using velvivex.droid.Views.Dialogs;
using velvivex.core.Clients;

namespace velvivex.droid.Views.Fragments
{
    public class MapFragment : BaseFragment<MapViewModel>, IOnMapReadyCallback, IMapView
    {
        MapDetailDialog mDialog;

        GoogleMap mMap;
        /// <summary>
        /// Set after the camera is centered on the cached location or moved by MoveTo; from then on
        /// MoveToCurrentLocationIfNeed does nothing.
        /// </summary>
        bool movedToCurrentLocation = false;

        /// <summary>
        /// Callback from GetMapAsync in Init; until it runs mMap is null, so RefreshMarkers, MoveTo
        /// and MoveToCurrentLocationIfNeed do nothing.
        /// </summary>
        public void OnMapReady(GoogleMap googleMap)
        {
            ICacheService cacheService = Mvx.Resolve<ICacheService>();
            mMap = googleMap;
            googleMap.MyLocationEnabled = true;
            // The location button animates back to the cached coordinates at zoom 13 and resets
            // the search; nothing happens while either coordinate is null.
            googleMap.MyLocationButtonClick += (sender, e) =>
            {
                if (cacheService.LocationLat != null)
                {
                    if (cacheService.LocationLng != null)
                    {
                        var camera = CameraUpdateFactory.NewLatLngZoom(new LatLng((double)cacheService.LocationLat, (double)cacheService.LocationLng),13);
                        googleMap.AnimateCamera(camera);
                        ViewModel.ResetSearch();
                    }
                }
            };

            googleMap.MarkerClick += (sender, e) =>
            {
                // RefreshMarkers titles each pin with UserID, so the title's position in the
                // Technicians list selects the technician passed to MarkerClickCommand.
                var userId = e.Marker.Title;
                var index = ViewModel.Technicians.Select(item => item.UserID).ToList().IndexOf(userId);
                var technician = ViewModel.Technicians[index];
                ViewModel.MarkerClickCommand.Execute(technician);
            };

            if (cacheService.LocationLat != null)
            {
                if (cacheService.LocationLng != null)
                {
                    var camera = CameraUpdateFactory.NewLatLngZoom(new LatLng((double)cacheService.LocationLat, (double)cacheService.LocationLng), 13);
                    googleMap.MoveCamera(camera);
                    movedToCurrentLocation = true;
                }
            }

            // Technicians may have been loaded before the map was ready, when RefreshMarkers had
            // no map to draw on; this call catches up.
            if (ViewModel.Technicians != null)
                RefreshMarkers();
        }

        public void ShowTechnicianDetailsPopup()
        {
            // The work is posted to the UI thread so callers need not be on it, and any open
            // dialog is dismissed first so only one is shown.
            Activity.RunOnUiThread(() =>
            {
                try
                {
                    if (mDialog != null)
                        mDialog.Dismiss();

                    mDialog = new MapDetailDialog();
                    mDialog.ViewModel = ViewModel;
                    mDialog.Show(ChildFragmentManager, "MapDetailDialog");
                }
                catch (Exception ex)
                {

                }
            });
        }

        public void HideTechnicianDetailsPopup()
        {
            Activity.RunOnUiThread(() =>
            {
                try
                {
                    if (mDialog != null)
                    {
                        mDialog.Dismiss();
                        // Clearing the field means a later Show has nothing to dismiss.
                        mDialog = null;
                    }
                }
                catch (Exception ex)
                {

                }
            });
        }

        /// <summary>
        /// Marks the location as handled, so a later MoveToCurrentLocationIfNeed will not jump back
        /// to the cached position.
        /// </summary>
        public void MoveTo(double lat, double lng)
        {
            if (mMap != null)
            {
                var camera = CameraUpdateFactory.NewLatLngZoom(new LatLng(lat, lng), 13);
                mMap.AnimateCamera(camera);
                movedToCurrentLocation = true;
            }
        }

        private void Init(View view)
        {
            SupportMapFragment mapFragment = (SupportMapFragment)ChildFragmentManager.FindFragmentById(Resource.Id.map);
            mapFragment.GetMapAsync(this);

            ViewModel.PropertyChanged += (sender, e) =>
            {
                switch (e.PropertyName)
                {
                    case nameof(ViewModel.Technicians):
                        RefreshMarkers();
                        break;
                }
            };
        }

        /// <summary>
        /// Redraws from scratch: Clear removes every marker, then one red pin per technician is
        /// placed at its Latitude and Longtitude.
        /// </summary>
        private void RefreshMarkers()
        {
            if (mMap != null)
            {
                mMap.Clear();

                foreach (SearchedTechnician technician in ViewModel.Technicians)
                {
                    LatLng location = new LatLng(technician.Latitude, technician.Longtitude);
                    MarkerOptions marker = new MarkerOptions().SetPosition(location).SetTitle(technician.UserID).SetIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.pin_red));
                    mMap.AddMarker(marker);
                }
            }
        }

        /// <summary>
        /// Centers without animation, and only when no move has happened yet and both the map and
        /// the cached coordinates exist; otherwise it can be called again later.
        /// </summary>
        public void MoveToCurrentLocationIfNeed()
        {
            if (!movedToCurrentLocation)
            {
                if (mMap != null)
                {
                    ICacheService cacheService = Mvx.Resolve<ICacheService>();
                    if (cacheService.LocationLat != null)
                    {
                        if (cacheService.LocationLng != null)
                        {
                            var camera = CameraUpdateFactory.NewLatLngZoom(new LatLng((double)cacheService.LocationLat, (double)cacheService.LocationLng), 13);
                            mMap.MoveCamera(camera);
                            movedToCurrentLocation = true;
                        }
                    }
                }
            }
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Registers this fragment as the view model's IMapView, through which it can open
            // popups and move the camera.
            ViewModel.View = this;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            this.EnsureBindingContextIsSet(inflater);

            var view = this.BindingInflate(Resource.Layout.fragment_map, null);

            Init(view);

            return view;
        }

        public override void OnDestroy()
        {
            ViewModel.UnRegisterMessengers();
            base.OnDestroy();
        }
    }
}

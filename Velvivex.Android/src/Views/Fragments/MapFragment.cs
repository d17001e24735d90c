/*
 * Shows technicians as map markers and moves the camera to the cached device location. OnCreate
 * registers the fragment as the view model's view. Init requests the map asynchronously and
 * redraws the markers whenever Technicians changes. When OnMapReady stores the map, it wires the
 * my-location button and marker taps, centres on the cached location at zoom 13 if both
 * coordinates exist, and draws any technicians already loaded. Until then mMap is null, and
 * RefreshMarkers, MoveTo and MoveToCurrentLocationIfNeed do nothing.
 */
using System;
using System.Linq;
using Android.App;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Views;
using Velvivex.Android.Views.Dialogs;
using Velvivex.Core.Models;
using Velvivex.Core.Services;
using Velvivex.Core.ViewModels;
using MvvmCross;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace Velvivex.Android.Views.Fragments;

public class MapFragment : BaseFragment<MapViewModel>, IOnMapReadyCallback, IMapView
{
    /// <summary>
    /// The popup currently shown, if any. The two popup methods replace or dismiss it on the UI
    /// thread.
    /// </summary>
    MapDetailDialog mDialog;
    GoogleMap mMap;
    /// <summary>
    /// Set by each camera move to a location, after which MoveToCurrentLocationIfNeed no longer
    /// moves the camera.
    /// </summary>
    private bool movedToCurrentLocation;

    public void OnMapReady(GoogleMap googleMap)
    {
        var cacheService = Mvx.IoCProvider.Resolve<ICacheService>();

        mMap = googleMap;
        // The my-location layer follows the view model's permission flag as it stands when the map
        // becomes ready.
        googleMap.MyLocationEnabled = ViewModel.HasLocationAccessGranted;
        // The button animates to the cached coordinates at zoom 13 and resets the search; when
        // either coordinate is missing, nothing in this handler runs.
        googleMap.MyLocationButtonClick += (sender, e) =>
        {
            if (cacheService.LocationLat.HasValue)
            {
                if (cacheService.LocationLng.HasValue)
                {
                    var cameraOptions = CameraUpdateFactory.NewLatLngZoom(new LatLng(cacheService.LocationLat.Value, cacheService.LocationLng.Value), 13);
                    googleMap.AnimateCamera(cameraOptions);
                    ViewModel.ResetSearch();
                }
            }
        };
        // Markers are titled with the technician's UserID, so a tap finds the technician by that
        // ID's position in Technicians. Example: with IDs [u1, u2], a tap on u2 passes
        // Technicians[1] to MarkerClickCommand.
        googleMap.MarkerClick += (sender, e) =>
        {
            var title = e.Marker.Title;
            var technicianIds = ViewModel.Technicians.Select(item => item.UserID).ToList();
            int index = technicianIds.IndexOf(title);
            var technician = ViewModel.Technicians[index];
            ViewModel.MarkerClickCommand.Execute(technician);
        };

        if (cacheService.LocationLat.HasValue)
        {
            if (cacheService.LocationLng.HasValue)
            {
                var cameraOptions = CameraUpdateFactory.NewLatLngZoom(new LatLng(cacheService.LocationLat.Value, cacheService.LocationLng.Value), 13);
                // The first placement jumps without animation, and the flag it sets makes
                // MoveToCurrentLocationIfNeed skip a second jump.
                googleMap.MoveCamera(cameraOptions);
                movedToCurrentLocation = true;
            }
        }

        // Draws technicians that were loaded before the map became available.
        if (ViewModel.Technicians != null)
        {
            // Without this call, technicians that arrived while mMap was null would stay undrawn,
            // because RefreshMarkers returned early for them.
            RefreshMarkers();
        }
    }

    public void ShowTechnicianDetailsPopup()
    {
        ((Activity)Activity).RunOnUiThread(() =>
        {
            try
            {
                // Any existing popup is dismissed before a new one is shown; the new dialog shares
                // this fragment's view model.
                if (mDialog != null)
                {
                    mDialog.Dismiss();
                }
                mDialog = new MapDetailDialog()
                {
                    ViewModel = ViewModel
                };
                mDialog.Show(ChildFragmentManager, nameof(MapDetailDialog));
            }
            catch (Exception)
            {
            }
        });
    }

    public void HideTechnicianDetailsPopup()
    {
        ((Activity)Activity).RunOnUiThread(() =>
        {
            try
            {
                if (mDialog != null)
                {
                    mDialog.Dismiss();
                    // Clearing the field makes a repeated hide do nothing.
                    mDialog = null;
                }
            }
            catch (Exception)
            {
            }
        });
    }

    public void MoveTo(double lat, double lng)
    {
        if (mMap != null)
        {
            var cameraOptions = CameraUpdateFactory.NewLatLngZoom(new LatLng(lat, lng), 13);
            mMap.AnimateCamera(cameraOptions);
            movedToCurrentLocation = true;
        }
    }

    private void Init(View view)
    {
        var mapFrag = (SupportMapFragment)ChildFragmentManager.FindFragmentById(Resource.Id.map);
        // The map arrives later through OnMapReady, since this fragment is passed as the callback.
        mapFrag.GetMapAsync(this);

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

    private void RefreshMarkers()
    {
        if (mMap != null)
        {
            // remove old markers
            mMap.Clear();
            // Each technician gets one pin whose title is its UserID, which the marker-click
            // handler relies on to find it again.
            foreach (var technician in ViewModel.Technicians)
            {
                var latlng = new LatLng(technician.Latitude, technician.Longtitude);
                var marker = new MarkerOptions()
                   .SetPosition(latlng)
                   .SetTitle(technician.UserID)
                   .SetIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.pin));
                mMap.AddMarker(marker);
            }
        }
    }

    /// <summary>
    /// Moves the camera only if no earlier move happened, the map is ready, and both cached
    /// coordinates exist; otherwise it leaves the camera where it is.
    /// </summary>
    public void MoveToCurrentLocationIfNeed()
    {
        if (!movedToCurrentLocation)
        {
            if (mMap != null)
            {
                var cacheService = Mvx.IoCProvider.Resolve<ICacheService>();
                if (cacheService.LocationLat.HasValue)
                {
                    if (cacheService.LocationLng.HasValue)
                    {
                        var cameraOptions = CameraUpdateFactory.NewLatLngZoom(new LatLng(cacheService.LocationLat.Value, cacheService.LocationLng.Value), 13);
                        mMap.MoveCamera(cameraOptions);
                        movedToCurrentLocation = true;
                    }
                }
            }
        }
    }

    public override void OnCreate(Bundle? savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        ViewModel.View = this;
    }

    public override View? OnCreateView(LayoutInflater inflater, ViewGroup? container, Bundle? savedInstanceState)
    {
        this.EnsureBindingContextIsSet(inflater);
        var view = this.BindingInflate(Resource.Layout.screen_map, null);
        Init(view);
        return view;
    }

    public override void OnDestroy()
    {
        ViewModel.UnRegisterMessengers();
        base.OnDestroy();
    }
}

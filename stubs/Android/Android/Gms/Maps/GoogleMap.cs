// Stand-in for Android.Gms.Maps (Xamarin.GooglePlayServices.Maps): a map with state (markers, camera,
// my-location layer) and no drawing; the device taps a marker or the my-location button through the Perform*
// methods.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Runtime;
using Android.Stubs;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;

namespace Android.Gms.Maps
{
    public sealed class GoogleMap : Java.Lang.Object
    {
        readonly List<Marker> markers = new List<Marker>();

        public bool MyLocationEnabled { get; set; }
        public CameraPosition CameraPosition { get; private set; } = new CameraPosition(new LatLng(0, 0), 2);
        public IReadOnlyList<Marker> Markers => markers;

        public event EventHandler<MarkerClickEventArgs> MarkerClick;
        public event EventHandler<MyLocationButtonClickEventArgs> MyLocationButtonClick;

        public Marker AddMarker(MarkerOptions options)
        {
            var marker = new Marker(options);
            markers.Add(marker);
            return marker;
        }

        public void Clear() => markers.Clear();
        public void MoveCamera(CameraUpdate update) => CameraPosition = update.Position;
        /// <summary>
        /// Jumps to the new position at once, as MoveCamera does, with no animation or completion
        /// callback.
        /// </summary>
        public void AnimateCamera(CameraUpdate update) => CameraPosition = update.Position;

        public bool PerformMarkerClick(Marker marker)
        {
            var args = new MarkerClickEventArgs(true, marker);
            MarkerClick?.Invoke(this, args);
            return args.Handled;
        }

        /// <summary>
        /// The Handled result is not used: Android centers the camera on the user's location when
        /// no handler claims the click, but this map's camera stays put.
        /// </summary>
        public void PerformMyLocationButtonClick() => MyLocationButtonClick?.Invoke(this, new MyLocationButtonClickEventArgs(false));

        public class MarkerClickEventArgs : EventArgs
        {
            public MarkerClickEventArgs(bool handled, Marker marker)
            {
                Handled = handled;
                Marker = marker;
            }

            public bool Handled { get; set; }
            public Marker Marker { get; }
        }

        public class MyLocationButtonClickEventArgs : EventArgs
        {
            public MyLocationButtonClickEventArgs(bool handled)
            {
                Handled = handled;
            }

            public bool Handled { get; set; }
        }
    }

    public sealed class CameraUpdate : Java.Lang.Object
    {
        internal CameraUpdate(CameraPosition position)
        {
            Position = position;
        }

        internal CameraPosition Position { get; }
    }

    public static class CameraUpdateFactory
    {
        public static CameraUpdate NewLatLngZoom(LatLng latLng, float zoom) => new CameraUpdate(new CameraPosition(latLng, zoom));
    }

    public interface IOnMapReadyCallback : IJavaObject
    {
        void OnMapReady(GoogleMap googleMap);
    }

    // The view a map fragment shows: it holds the map.
    public class MapView : FrameLayout
    {
        public MapView(Context context) : base(context)
        {
        }

        public GoogleMap Map { get; } = new GoogleMap();
    }

    [Register("com/google/android/gms/maps/SupportMapFragment")]
    public class SupportMapFragment : Fragment
    {
        MapView view;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => view = new MapView(Activity);

        public void GetMapAsync(IOnMapReadyCallback callback) => DeviceHost.Loop.Post(() => callback.OnMapReady(view.Map));
    }
}

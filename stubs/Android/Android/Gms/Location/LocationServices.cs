// Stand-in for Android.Gms.Location (Xamarin.GooglePlayServices.Location): location updates go to the
// listeners registered through FusedLocationApi when the device sets a position (SetMockLocation).
using System.Collections.Generic;
using System.Linq;
using Android.Gms.Common.Apis;
using Android.Runtime;

namespace Android.Gms.Location
{
    public static class LocationServices
    {
        public static readonly Api API = new Api();
        public static IFusedLocationProviderApi FusedLocationApi { get; } = new FusedLocationProvider();

        sealed class FusedLocationProvider : Java.Lang.Object, IFusedLocationProviderApi
        {
            readonly List<ILocationListener> listeners = new List<ILocationListener>();

            /// <summary>
            /// Client and request are ignored: the listener gets only positions sent through
            /// SetMockLocation, with no timing or priority applied.
            /// </summary>
            public void RequestLocationUpdates(GoogleApiClient client, LocationRequest request, ILocationListener listener)
            {
                if (!listeners.Contains(listener))
                    listeners.Add(listener);
            }

            public void RemoveLocationUpdates(GoogleApiClient client, ILocationListener listener) => listeners.Remove(listener);

            /// <summary>
            /// Android requires mock mode to be switched on first; here each call reaches every
            /// registered listener at once, on the caller's thread.
            /// </summary>
            public void SetMockLocation(GoogleApiClient client, Android.Locations.Location location)
            {
                foreach (var l in listeners.ToList())
                    l.OnLocationChanged(location);
            }
        }
    }

    public interface IFusedLocationProviderApi : IJavaObject
    {
        void RequestLocationUpdates(GoogleApiClient client, LocationRequest request, ILocationListener listener);
        void RemoveLocationUpdates(GoogleApiClient client, ILocationListener listener);

        // The device's position changed (the device's "location" command).
        void SetMockLocation(GoogleApiClient client, Android.Locations.Location location);
    }

    public interface ILocationListener : IJavaObject
    {
        void OnLocationChanged(Android.Locations.Location location);
    }

    public class LocationRequest : Java.Lang.Object
    {
        public const int PriorityHighAccuracy = 100;

        public int Priority { get; private set; }
        public long Interval { get; private set; }
        public long FastestInterval { get; private set; }
        public long MaxWaitTime { get; private set; }
        public float SmallestDisplacement { get; private set; }

        public LocationRequest SetPriority(int priority) { Priority = priority; return this; }
        public LocationRequest SetInterval(long millis) { Interval = millis; return this; }
        public LocationRequest SetFastestInterval(long millis) { FastestInterval = millis; return this; }
        public LocationRequest SetMaxWaitTime(long millis) { MaxWaitTime = millis; return this; }
        public LocationRequest SetSmallestDisplacement(float meters) { SmallestDisplacement = meters; return this; }
    }
}

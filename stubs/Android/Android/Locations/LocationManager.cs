// Stand-in for Android.Locations.LocationManager of .NET for Android: whether the device's location (GPS) is
// switched on; on unless the device switches it off.
namespace Android.Locations
{
    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";
        internal static readonly LocationManager Device = new LocationManager();

        public static bool GpsEnabled { get; set; } = true;

        public bool IsProviderEnabled(string provider) => provider != GpsProvider || GpsEnabled;
    }
}

// Stand-in for Android.Content.PM of .NET for Android (Mono.Android).
namespace Android.Content.PM
{
    public sealed class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Device = new PackageManager();
    }

    public enum Permission
    {
        Denied = -1,
        Granted = 0,
    }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1,
        SensorLandscape = 6,
        SensorPortrait = 7,
    }

    public enum LaunchMode
    {
        Multiple = 0,
        SingleTop = 1,
        SingleTask = 2,
        SingleInstance = 3,
    }
}

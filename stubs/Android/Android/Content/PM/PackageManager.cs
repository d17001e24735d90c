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
        Portrait = 1,
        SensorLandscape = 6,
        SensorPortrait = 7,
    }

    public enum LaunchMode
    {
        SingleTop = 1,
    }
}

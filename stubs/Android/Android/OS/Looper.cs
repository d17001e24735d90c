// Stand-in for Android.OS.Looper of .NET for Android: the main looper is the device's UI loop.
using Android.Stubs;

namespace Android.OS
{
    public sealed class Looper : Java.Lang.Object
    {
        public static Looper MainLooper { get; } = new Looper();

        public static Looper MyLooper() => DeviceHost.Loop.IsUiThread ? MainLooper : null;

        public bool IsCurrentThread => DeviceHost.Loop.IsUiThread;
    }
}

// Stand-in for Android.OS.Handler of .NET for Android: posts work to the device's UI loop.
using System;
using System.Threading.Tasks;
using Android.Stubs;

namespace Android.OS
{
    public class Handler : Java.Lang.Object
    {
        public Handler(Looper looper)
        {
        }

        public bool Post(Action action)
        {
            DeviceHost.Loop.Post(action);
            return true;
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            Task.Delay((int)delayMillis).ContinueWith(_ => DeviceHost.Loop.Post(action));
            return true;
        }
    }
}

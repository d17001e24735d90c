// Stand-in for Android.OS.IBinder of .NET for Android: here only a window's token.
using Android.Runtime;

namespace Android.OS
{
    public interface IBinder : IJavaObject
    {
    }
}

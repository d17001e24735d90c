// Stand-in for Android.Content.IComponentCallbacks(2) of .NET for Android (Mono.Android).
using Android.Content.Res;
using Android.Runtime;

namespace Android.Content
{
    public interface IComponentCallbacks : IJavaObject
    {
        void OnConfigurationChanged(Configuration newConfig);
        void OnLowMemory();
    }

    public interface IComponentCallbacks2 : IComponentCallbacks
    {
        void OnTrimMemory(TrimMemory level);
    }
}

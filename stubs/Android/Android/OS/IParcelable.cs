// Stand-in for Android.OS.IParcelable of .NET for Android (Mono.Android).
using Android.Runtime;

namespace Android.OS
{
    public interface IParcelable : IJavaObject
    {
    }
}

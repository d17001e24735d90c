// Stand-in for Android.Runtime.IJavaObject of .NET for Android (Mono.Android).
using System;

namespace Android.Runtime
{
    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }
}

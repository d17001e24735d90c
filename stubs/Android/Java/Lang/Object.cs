// Stand-in for Java.Lang.Object of .NET for Android (Mono.Android): the base of every Java peer.
using System;
using Android.Runtime;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public Object()
        {
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
        }

        public virtual void Dispose()
        {
        }
    }
}

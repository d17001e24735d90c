// Stand-in for Java.Lang.Throwable of .NET for Android: a .NET exception that is also a Java object.
using System;
using Android.Runtime;
using Android.Stubs;

namespace Java.Lang
{
    public class Throwable : System.Exception, IJavaObject
    {
        IntPtr handle;

        public Throwable(string message) : base(message)
        {
        }

        public Throwable(IntPtr handle, JniHandleOwnership transfer)
        {
            this.handle = handle;
        }

        public IntPtr Handle => handle != IntPtr.Zero ? handle : handle = Jni.Add(this, this);

        public void PrintStackTrace() => Console.Error.WriteLine(this);

        public void Dispose()
        {
        }
    }
}

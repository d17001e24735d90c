// Stand-in for Java.Lang.Enum of .NET for Android (Mono.Android).
using System;
using Android.Runtime;
using Android.Stubs;

namespace Java.Lang
{
    public abstract class Enum : Object
    {
        protected Enum(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public string Name() => (string)Jni.Call(Jni.Target(Handle), "name", "()Ljava/lang/String;");
    }
}

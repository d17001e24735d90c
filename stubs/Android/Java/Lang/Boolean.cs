// Stand-in for Java.Lang.Boolean of .NET for Android (Mono.Android).
using System;
using Android.Runtime;

namespace Java.Lang
{
    public sealed class Boolean : Object
    {
        public Boolean(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
    }
}

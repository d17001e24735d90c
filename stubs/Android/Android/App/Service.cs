// Stand-in for Android.App.Service of .NET for Android: a context the device creates for [Service] classes.
using System;
using Android.Runtime;
using Android.Content;

namespace Android.App
{
    public class Service : ContextWrapper
    {
        public Service()
        {
        }

        protected Service(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}

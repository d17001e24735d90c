// Stand-in for Microsoft.Maui.MauiApplication of MAUI's Android build: the Android application that
// builds the MAUI app (CreateMauiApp) when it is created.
using System;
using Android.Runtime;
using Microsoft.Maui.Hosting;

namespace Microsoft.Maui
{
    public abstract class MauiApplication : global::Android.App.Application
    {
        protected MauiApplication(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership)
        {
        }

        public IServiceProvider Services { get; private set; }

        protected abstract MauiApp CreateMauiApp();

        public override void OnCreate()
        {
            Services = CreateMauiApp().Services;
            base.OnCreate();
        }
    }
}

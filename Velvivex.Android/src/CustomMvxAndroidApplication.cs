using System;
using Android.App;
using Android.Runtime;
using MvvmCross;
using MvvmCross.Core;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.ViewModels;
using Microsoft.Maui;

namespace Velvivex.Android
{
    // Modified version of MvxAndroidApplication which works better in environments where
    // an execution-time removal of MvxSetup from the application object's inheritance
    // chain is impossible.
    public abstract class CustomMvxAndroidApplication : MauiApplication, IMvxAndroidApplication
    {
        protected CustomMvxAndroidApplication(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            // Instance is set and the setup type is registered in the constructor, before
            // OnCreate, so the setup singleton can find its type when OnCreate asks for it.
            Instance = this;
            RegisterSetup();
        }
        public static CustomMvxAndroidApplication Instance { get; private set; }
        public override void OnCreate()
        {
            base.OnCreate();

            // MvxAndroidApplication init
            var setup = MvxAndroidSetupSingleton.EnsureSingletonAvailable(this);
            // EnsureInitialized is called after base.OnCreate so that the MAUI application is
            // already built before MvvmCross initialises.
            setup.EnsureInitialized();
        }

        protected abstract void RegisterSetup();

        // Improved handling of AppStart
        // - no need to initialise anything at all here
        // - the app start is the active thing
        protected virtual void RunAppStart()
        {
            // IoCProvider can still be null before setup has run, and the IsStarted check stops
            // the app start from running a second time.
            if (Mvx.IoCProvider?.TryResolve(out IMvxAppStart appStart) == true)
            {
                if (!appStart.IsStarted)
                    appStart.Start();
            }
        }
    }

    // Modified version of MvxAndroidApplication which works better in environments where
    // an execution-time removal of MvxSetup from the application object's inheritance
    // chain is impossible.
    public abstract class CustomMvxAndroidApplication<TMvxAndroidSetup, TApplication> : CustomMvxAndroidApplication
        where TMvxAndroidSetup : MvxAndroidSetup<TApplication>, new()
        where TApplication : class, IMvxApplication, new()
    {
        protected CustomMvxAndroidApplication(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override void RegisterSetup()
        {
            // Subclasses only choose the setup type through the generic argument, and registration
            // happens at construction time.
            this.RegisterSetupType<TMvxAndroidSetup>();
        }
    }
}

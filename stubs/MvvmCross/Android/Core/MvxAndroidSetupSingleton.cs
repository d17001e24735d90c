// Stand-in for MvvmCross.Platforms.Android.Core.MvxAndroidSetupSingleton of MvvmCross 9.0: one setup per
// application object, of the type the application registered (RegisterSetupType); initialized once.
using System;
using Android.Content;
using MvvmCross.Core;
using MvvmCross.Exceptions;

namespace MvvmCross.Platforms.Android.Core
{
    public sealed class MvxAndroidSetupSingleton
    {
        private static MvxAndroidSetupSingleton sInstance;
        private readonly Context mApplicationContext;

        private MvxAndroidSetupSingleton(Context applicationContext)
        {
            mApplicationContext = applicationContext;
            var setupType = MvxSetup.RegisteredSetupType ?? throw new MvxException("No setup type registered: call RegisterSetupType first");
            Setup = (MvxAndroidSetup)Activator.CreateInstance(setupType);
            Setup.PlatformInitialize(applicationContext);
        }

        public MvxAndroidSetup Setup { get; }

        /// <summary>A new application object (a new process on a phone) gets a new setup.</summary>
        public static MvxAndroidSetupSingleton EnsureSingletonAvailable(Context applicationContext)
        {
            if (sInstance == null || sInstance.mApplicationContext != applicationContext)
                sInstance = new MvxAndroidSetupSingleton(applicationContext);
            return sInstance;
        }

        public void EnsureInitialized()
        {
            if (!Setup.IsInitialized)
                Setup.Initialize();
        }
    }
}

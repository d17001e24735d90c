// Stand-in for MvvmCross.Platforms.Android.Core.MvxAndroidSetup / MvxAndroidSetup<TApplication> of MvvmCross 9.0:
// the Android side of the setup. The app comes from the container; the presenter is MvxAndroidViewPresenter over
// the view assemblies (registered also as IMvxAndroidViewPresenter, with the top-activity tracker beside it); the
// main-thread dispatcher is the device's UI loop; the converters MvvmCross ships are registered by name.
using System.Collections.Generic;
using System.Reflection;
using Android.App;
using Android.Content;
using MvvmCross.Base;
using MvvmCross.Converters;
using MvvmCross.Core;
using MvvmCross.IoC;
using MvvmCross.Platforms.Android.Converters;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Core
{
    public abstract class MvxAndroidSetup : MvxSetup
    {
        private MvxApplicationCallbacksCurrentTopActivity mTopActivity;

        public Context ApplicationContext { get; private set; }

        /// <summary>Called once by the setup singleton: the activity tracker listens to the application.</summary>
        public virtual void PlatformInitialize(Context applicationContext)
        {
            ApplicationContext = applicationContext;
            mTopActivity = new MvxApplicationCallbacksCurrentTopActivity();
            (applicationContext as Application)?.RegisterActivityLifecycleCallbacks(mTopActivity);
        }

        protected virtual IEnumerable<Assembly> AndroidViewAssemblies => new List<Assembly> { GetType().Assembly };

        protected override IMvxAndroidViewPresenter CreateViewPresenter() => new MvxAndroidViewPresenter(AndroidViewAssemblies);

        protected override void RegisterPresenter(IMvxIoCProvider iocProvider, IMvxViewPresenter presenter)
        {
            base.RegisterPresenter(iocProvider, presenter);
            iocProvider.RegisterSingleton((IMvxAndroidViewPresenter)presenter);
            iocProvider.RegisterSingleton<IMvxAndroidCurrentTopActivity>(mTopActivity ?? new MvxApplicationCallbacksCurrentTopActivity());
        }

        protected override IMvxMainThreadAsyncDispatcher CreateMainThreadDispatcher() => new MvxAndroidMainThreadDispatcher();

        protected override void FillValueConverters(IMvxValueConverterRegistry registry)
        {
            registry.AddOrOverwrite("Visibility", new MvxVisibilityValueConverter(false));
            registry.AddOrOverwrite("InvertedVisibility", new MvxVisibilityValueConverter(true));
        }
    }

    public class MvxAndroidSetup<TApplication> : MvxAndroidSetup
        where TApplication : class, IMvxApplication, new()
    {
        protected override IMvxApplication CreateApp(IMvxIoCProvider iocProvider) => iocProvider.IoCConstruct<TApplication>();
    }
}

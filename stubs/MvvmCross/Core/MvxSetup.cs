// Stand-in for the platform-neutral part of MvvmCross.Core.MvxSetup of MvvmCross 9.0. Initialize
// builds the container and the services the core resolves, then creates, loads and initializes the
// app. A platform setup (e.g. MvxAndroidSetup<TApp>) supplies CreateApp and CreateViewPresenter and
// may override the other hooks (main-thread dispatcher, converters, logging).
using System;
using Microsoft.Extensions.Logging;
using MvvmCross.Base;
using MvvmCross.Converters;
using MvvmCross.IoC;
using MvvmCross.Logging;
using MvvmCross.Navigation;
using MvvmCross.Plugin;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Core
{
    public abstract class MvxSetup
    {
        /// <summary>The setup type a platform application registered (see MvxSetupExtensions).</summary>
        public static Type RegisteredSetupType { get; private set; }

        public static void RegisterSetupType<TMvxSetup>() where TMvxSetup : MvxSetup, new()
        {
            RegisteredSetupType = typeof(TMvxSetup);
        }

        public bool IsInitialized { get; private set; }

        public virtual void Initialize()
        {
            var iocProvider = MvxIoCProvider.Initialize();

            var logFactory = CreateLogFactory();
            var logProvider = CreateLogProvider();
            if (logProvider != null)
                iocProvider.RegisterSingleton(logProvider);
            if (logFactory != null)
            {
                iocProvider.RegisterSingleton(logFactory);
                MvxLogHost.Default = logFactory.CreateLogger("Default");
            }

            var mainThread = CreateMainThreadDispatcher();
            iocProvider.RegisterSingleton(mainThread);
            var presenter = CreateViewPresenter();
            RegisterPresenter(iocProvider, presenter);
            iocProvider.RegisterSingleton<IMvxViewDispatcher>(new MvxViewDispatcher(presenter, mainThread));
            iocProvider.RegisterSingleton<IMvxViewModelLoader>(new MvxViewModelLoader(iocProvider));
            iocProvider.RegisterSingleton<IMvxNavigationService>(iocProvider.IoCConstruct<MvxNavigationService>());

            var converters = new MvxValueConverterRegistry();
            FillValueConverters(converters);
            iocProvider.RegisterSingleton<IMvxValueConverterRegistry>(converters);

            var pluginManager = new MvxPluginManager();
            iocProvider.RegisterSingleton<IMvxPluginManager>(pluginManager);
            pluginManager.EnsurePluginLoaded<Plugin.Messenger.Plugin>();

            var app = CreateApp(iocProvider);
            iocProvider.RegisterSingleton(app);
            app.LoadPlugins(pluginManager);
            app.Initialize();
            IsInitialized = true;
        }

        protected abstract IMvxApplication CreateApp(IMvxIoCProvider iocProvider);

        protected abstract IMvxViewPresenter CreateViewPresenter();

        /// <summary>Registers the presenter; a platform also registers it under its own interface.</summary>
        protected virtual void RegisterPresenter(IMvxIoCProvider iocProvider, IMvxViewPresenter presenter)
        {
            iocProvider.RegisterSingleton(presenter);
        }

        /// <summary>The platform returns its UI-thread dispatcher; the default runs work inline.</summary>
        protected virtual IMvxMainThreadAsyncDispatcher CreateMainThreadDispatcher() => new MvxInlineMainThreadDispatcher();

        protected virtual void FillValueConverters(IMvxValueConverterRegistry registry)
        {
        }

        protected virtual ILoggerProvider CreateLogProvider() => null;

        protected virtual ILoggerFactory CreateLogFactory() => null;
    }

    public static class MvxSetupExtensions
    {
        public static void RegisterSetupType<TMvxSetup>(this object platformApplication) where TMvxSetup : MvxSetup, new()
        {
            MvxSetup.RegisterSetupType<TMvxSetup>();
        }
    }
}

/*
 * Configures MvvmCross for the Android app. It registers the platform service singletons, adds a
 * value converter, supplies DroidPresenter as the view presenter, adds the assembly that holds
 * SplashView to the view lookup, and routes framework logging to Serilog. The singletons are
 * registered in CreateApp before the base call creates Core.App.
 */
using System.Collections.Generic;
using Velvivex.Android.Converters;
using Velvivex.Android.Services;
using Velvivex.Android.Views;
using Velvivex.Core;
using Velvivex.Core.Services;
using Velvivex.Core.ViewModels;
using Microsoft.Extensions.Logging;
using MvvmCross.Converters;
using MvvmCross.IoC;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.ViewModels;
using Serilog;
using Serilog.Extensions.Logging;

namespace Velvivex.Android
{
    public class Setup : MvxAndroidSetup<Core.App>
    {
        public Setup()
        {
        }

        protected override IMvxApplication CreateApp(IMvxIoCProvider iocProvider)
        {
            // Each service is created once here and shared; ApplicationLifecycleHandler resolves
            // IDroidService from this container.
            iocProvider.RegisterSingleton<IDroidService>(new DroidService());
            iocProvider.RegisterSingleton<IImageService>(new ImageService());
            iocProvider.RegisterSingleton<IMessageboxService>(new MessageboxService());
            iocProvider.RegisterSingleton<IPlatformService>(new PlatformService());
            iocProvider.RegisterSingleton<IProgressService>(new ProgressDialogService());
            iocProvider.RegisterSingleton<IApiService>(new ApiService());
            iocProvider.RegisterSingleton<ICacheService>(new CacheService());

            return base.CreateApp(iocProvider);
        }

        protected override void FillValueConverters(IMvxValueConverterRegistry registry)
        {
            base.FillValueConverters(registry);
            // Registered under the name BoolReverseConverter; AddOrOverwrite replaces any
            // converter of that name that the base call added.
            registry.AddOrOverwrite("BoolReverseConverter", new BoolReverseConverter());
        }

        protected override IMvxAndroidViewPresenter CreateViewPresenter()
        {
            return new DroidPresenter(AndroidViewAssemblies);
        }

        protected override IEnumerable<System.Reflection.Assembly> AndroidViewAssemblies
        {
            get
            {
                // Starts from the base list and appends the assembly of SplashView so views
                // defined there are found.
                return new List<System.Reflection.Assembly>(base.AndroidViewAssemblies)
                    {
                        typeof(Views.SplashView).Assembly,
                    };
            }
        }

        protected override ILoggerProvider CreateLogProvider()
        {
            return new SerilogLoggerProvider();
        }

        protected override ILoggerFactory CreateLogFactory()
        {
            // Sets the static Serilog logger with Debug as its minimum level and no sinks
            // configured; the factory created without arguments writes through that static logger.
            Log.Logger = new LoggerConfiguration()
                .MinimumLevel.Debug()
                .CreateLogger();
            return new SerilogLoggerFactory();
        }
    }
}

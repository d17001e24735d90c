// Stand-in for Microsoft.Maui.Hosting.MauiApp / MauiAppBuilder of MAUI: the builder records the
// services (here: the MAUI application type) and Build gives the app whose Services resolve them.
using System;
using System.Collections.Generic;

namespace Microsoft.Maui.Hosting
{
    public sealed class MauiApp
    {
        internal MauiApp(IServiceProvider services)
        {
            Services = services;
        }

        public IServiceProvider Services { get; }

        public static MauiAppBuilder CreateBuilder(bool useDefaults = true) => new MauiAppBuilder();
    }

    public sealed class MauiAppBuilder
    {
        private readonly Dictionary<Type, Lazy<object>> mServices = new Dictionary<Type, Lazy<object>>();

        /// <summary>Registers a singleton built on first use, under each of the given types.</summary>
        public MauiAppBuilder AddSingleton(Func<object> factory, params Type[] serviceTypes)
        {
            var lazy = new Lazy<object>(factory);
            foreach (var type in serviceTypes)
                mServices[type] = lazy;
            return this;
        }

        public MauiApp Build() => new MauiApp(new ServiceProvider(new Dictionary<Type, Lazy<object>>(mServices)));

        private sealed class ServiceProvider : IServiceProvider
        {
            private readonly Dictionary<Type, Lazy<object>> mServices;

            public ServiceProvider(Dictionary<Type, Lazy<object>> services)
            {
                mServices = services;
            }

            public object GetService(Type serviceType) => mServices.TryGetValue(serviceType, out var service) ? service.Value : null;
        }
    }
}

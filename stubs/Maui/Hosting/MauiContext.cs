// Stand-in for Microsoft.Maui.IMauiContext / MauiContext of MAUI's Android build: the app's services
// together with the Android context that MAUI views are made into native views with.
using System;

namespace Microsoft.Maui
{
    public interface IMauiContext
    {
        IServiceProvider Services { get; }
        Android.Content.Context Context { get; }
    }

    public class MauiContext : IMauiContext
    {
        public MauiContext(IServiceProvider services, Android.Content.Context context)
        {
            Services = services;
            Context = context;
        }

        public IServiceProvider Services { get; }
        public Android.Content.Context Context { get; }
    }
}

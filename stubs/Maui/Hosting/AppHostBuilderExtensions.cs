// Stand-in for Microsoft.Maui.Controls.Hosting.AppHostBuilderExtensions of MAUI: UseMauiApp makes
// the MAUI Application a service of the built app.
using Microsoft.Maui.Hosting;

namespace Microsoft.Maui.Controls.Hosting
{
    public static class AppHostBuilderExtensions
    {
        public static MauiAppBuilder UseMauiApp<TApp>(this MauiAppBuilder builder) where TApp : Application, new()
            => builder.AddSingleton(() => new TApp(), typeof(TApp), typeof(Application));
    }
}

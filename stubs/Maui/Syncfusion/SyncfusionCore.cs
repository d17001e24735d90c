// Stand-in for Syncfusion.Maui.Core.Hosting.AppHostBuilderExtensions (Syncfusion MAUI toolkit):
// ConfigureSyncfusionCore adds nothing on this stand-in.
using Microsoft.Maui.Hosting;

namespace Syncfusion.Maui.Core.Hosting
{
    public static class AppHostBuilderExtensions
    {
        public static MauiAppBuilder ConfigureSyncfusionCore(this MauiAppBuilder builder) => builder;
    }
}

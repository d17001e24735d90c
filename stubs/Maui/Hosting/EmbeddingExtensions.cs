// Stand-in for Microsoft.Maui.Embedding.AppHostBuilderExtensions of MAUI: embedding MAUI views in a
// native app; here it only makes sure the application is registered, as UseMauiApp does.
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Hosting;
using Microsoft.Maui.Hosting;

namespace Microsoft.Maui.Embedding
{
    public static class AppHostBuilderExtensions
    {
        public static MauiAppBuilder UseMauiEmbedding<TApp>(this MauiAppBuilder builder) where TApp : Application, new()
            => builder.UseMauiApp<TApp>();
    }
}

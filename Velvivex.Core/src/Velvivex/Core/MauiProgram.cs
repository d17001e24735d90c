/*
 * Builds the MAUI app with Syncfusion controls and embedding support and keeps it in a static
 * field. For Android hosts it lazily creates one shared MauiContext from the app's services.
 * CreateMauiApp must run first, or GetMauiContext reads a null app.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls.Hosting;
using Microsoft.Maui.Hosting;
using Microsoft.Maui.Platform;
using Syncfusion.Maui.Core.Hosting;
using Syncfusion.Licensing;
using Microsoft.Maui.Embedding;

namespace Velvivex.Core
{
    public static class MauiProgram
    {
        static MauiApp mauiApp;
        static MauiContext mauiContext;

        public static MauiApp CreateMauiApp() 
        {
			MauiAppBuilder builder = MauiApp.CreateBuilder(true);
			builder.ConfigureSyncfusionCore();

			builder.UseMauiApp<MainApplication>().UseMauiEmbedding<MainApplication>();
            
			mauiApp = builder.Build();

            SyncfusionLicenseProvider.RegisterLicense("YOUR_SYNCFUSION_LICENSE_KEY");
			return mauiApp;
		}

		public static MauiContext GetMauiContext(Android.Content.Context context)
		{
			// Only the first Android context is used, and later calls return that same MauiContext
			// whatever context they pass.
			if (mauiContext == null)
			{
				mauiContext = new MauiContext(mauiApp.Services, context);
			}

			return mauiContext;
		}
    }
}

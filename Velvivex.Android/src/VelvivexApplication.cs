/*
 * Application entry point that, after MvvmCross setup, hooks up foreground and background
 * tracking, configures the image loader's caches and threads, and installs a certificate check for
 * System.Net connections.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Com.Nostra13.Universalimageloader.Core;
using Com.Nostra13.Universalimageloader.Core.Assist;
using Com.Nostra13.Universalimageloader.Core.Process;
using MvvmCross;
using Microsoft.Maui.Hosting;
using Velvivex.Core;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.ViewModels;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace Velvivex.Android
{

    [Application]
    public class VelvivexApplication : CustomMvxAndroidApplication<Setup, Core.App>
    {
        public VelvivexApplication(System.IntPtr handle, JniHandleOwnership ownerShip)
            : base(handle, ownerShip)
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();
            var setup = MvxAndroidSetupSingleton.EnsureSingletonAvailable(this);
            setup.EnsureInitialized();

            // One handler instance is registered for both activity lifecycle callbacks and
            // component callbacks, so OnActivityStopped and OnTrimMemory share its currentContext
            // and the static background flag.
            ApplicationLifecycleHandler appHandler = new ApplicationLifecycleHandler();
            RegisterActivityLifecycleCallbacks(appHandler);
            RegisterComponentCallbacks(appHandler);

            // Images are limited to DroidConstants.MaxImageSize in both caches, tasks run first
            // in, first out on ten threads, and debug logging is turned on.
            var imageConfig = new ImageLoaderConfiguration.Builder(this)
                    .MemoryCacheExtraOptions(DroidConstants.MaxImageSize, DroidConstants.MaxImageSize)
                    .DiskCacheExtraOptions(DroidConstants.MaxImageSize, DroidConstants.MaxImageSize, null)
                    .ThreadPoolSize(10)
                    .ThreadPriority(3)
                    .TasksProcessingOrder(QueueProcessingType.Fifo)
                    .MemoryCacheSize(20971520)
                    .MemoryCacheSizePercentage(30)
                    .DiskCacheSize(52428800)
                    .DiskCacheFileCount(300)
                    .WriteDebugLogs()
                    .Build();
            ImageLoader.Instance.Init(imageConfig);
            System.Net.ServicePointManager.ServerCertificateValidationCallback += (o, certificate, chain, errors) =>
            {
                // Accepts a server certificate only when the platform reported no policy errors,
                // so this callback adds no exception to standard validation.
                return errors == SslPolicyErrors.None;
            };
        }
        protected override MauiApp CreateMauiApp() => MauiProgram.CreateMauiApp();
    }
}

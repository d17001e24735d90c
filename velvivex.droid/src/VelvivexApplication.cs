/*
 * Configures app-wide services at startup: one handler receives activity and component callbacks,
 * the image loader singleton and default font are set, HTTPS certificates pass only without
 * errors, and crash reporting is registered.
 */
using System;
using System.Net;
using System.Net.Security;
using Android.App;
using Android.Runtime;
using Calligraphy;
using Com.Nostra13.Universalimageloader.Core;
using Com.Nostra13.Universalimageloader.Core.Assist;
using HockeyApp.Android;
using Java.Lang;
using Java.Util;
using Android.Content;
using Android.Content.Res;
using Android.OS;

namespace velvivex.droid
{
    [Application]
    public class VelvivexApplication : Application
    {
        /// <summary>
        /// Runtime-invoked constructor that only forwards the JNI handle and ownership to the base
        /// class.
        /// </summary>
        public VelvivexApplication(IntPtr handle, JniHandleOwnership ownerShip) : base(handle, ownerShip)
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();
            // One instance serves as both activity-lifecycle and component callback, so it sees
            // activity transitions plus configuration and low-memory events.
            ApplicationLifecycleHandler lifecycleHandler = new ApplicationLifecycleHandler();
            RegisterActivityLifecycleCallbacks(lifecycleHandler);
            RegisterComponentCallbacks(lifecycleHandler);
            InitImageLoader();

            CalligraphyConfig.InitDefault(new CalligraphyConfig.Builder()
                .SetDefaultFontPath("fonts/SFUIText-Regular.ttf")
                .SetFontAttrId(Resource.Attribute.fontPath).Build());
            // Appended with +=; a certificate passes only when SslPolicyErrors is None.
            ServicePointManager.ServerCertificateValidationCallback += (o, certificate, chain, errors) => errors == SslPolicyErrors.None;

            CrashManager.Register(this, "YOUR-HOCKEYAPP-APP-ID");
        }

        private void InitImageLoader()
        {
            // Caps decoded images at 500x500, uses 10 FIFO loader threads, and limits caches to 20
            // MiB in memory and 50 MiB or 300 files on disk.
            ImageLoaderConfiguration config = new ImageLoaderConfiguration.Builder(this)
                .MemoryCacheExtraOptions(500, 500)
                .DiskCacheExtraOptions(500, 500, null)
                .ThreadPoolSize(10)
                .ThreadPriority(3)
                .TasksProcessingOrder(QueueProcessingType.Fifo)
                .MemoryCacheSize(20971520)
                .MemoryCacheSizePercentage(30)
                .DiskCacheSize(52428800)
                .DiskCacheFileCount(300)
                .WriteDebugLogs()
                .Build();
            // Initialize ImageLoader with configuration.
            ImageLoader.Instance.Init(config);
        }
    }
}

// Stand-in for Com.Nostra13.Universalimageloader.Core (Universal Image Loader binding): shows a file or a web
// image in an ImageView (web images arrive on the UI loop); an empty or failed address shows the options'
// placeholder, else leaves the view blank.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Stubs;
using Android.Widget;
using Com.Nostra13.Universalimageloader.Core.Assist;
using Com.Nostra13.Universalimageloader.Core.Process;

namespace Com.Nostra13.Universalimageloader.Core
{
    /// <summary>
    /// Loads each image anew, with no cache and no scaling to the view; the stored configuration is
    /// never read, and DisplayImage runs without Init, where the library throws.
    /// </summary>
    public class ImageLoader : Java.Lang.Object
    {
        static readonly HttpClient http = new HttpClient();

        public static ImageLoader Instance { get; } = new ImageLoader();

        public ImageLoaderConfiguration Configuration { get; private set; }

        public void Init(ImageLoaderConfiguration configuration) => Configuration = configuration;

        public void DisplayImage(string uri, ImageView imageAware, DisplayImageOptions options)
        {
            if (options.ResetView)
                imageAware.SetImageDrawable(null);
            // An empty address with no empty-URI image leaves the view as it was; the library
            // clears it.
            if (string.IsNullOrEmpty(uri))
            {
                Placeholder(imageAware, options.ImageForEmptyUri);
                return;
            }
            if (uri.StartsWith("http://") || uri.StartsWith("https://"))
            {
                Task.Run(async () =>
                {
                    Bitmap bitmap = null;
                    try
                    {
                        var bytes = await http.GetByteArrayAsync(uri).ConfigureAwait(false);
                        bitmap = BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length);
                    }
                    catch (Exception)
                    {
                    }
                    DeviceHost.Loop.Post(() => Show(imageAware, bitmap, options));
                });
                return;
            }
            var path = uri.StartsWith("file://") ? uri.Substring("file://".Length) : uri;
            Show(imageAware, File.Exists(path) ? BitmapFactory.DecodeFile(path) : null, options);
        }

        static void Show(ImageView view, Bitmap bitmap, DisplayImageOptions options)
        {
            if (bitmap != null)
                view.SetImageBitmap(bitmap);
            else
                Placeholder(view, options.ImageOnFail);
        }

        static void Placeholder(ImageView view, int resId)
        {
            if (resId != 0)
                view.SetImageResource(resId);
        }
    }

    public class ImageLoaderConfiguration : Java.Lang.Object
    {
        public class Builder : Java.Lang.Object
        {
            public Builder(Context context)
            {
            }

            public Builder MemoryCacheExtraOptions(int maxImageWidthForMemoryCache, int maxImageHeightForMemoryCache) => this;
            public Builder DiskCacheExtraOptions(int maxImageWidthForDiskCache, int maxImageHeightForDiskCache, IBitmapProcessor processorForDiskCache) => this;
            public Builder ThreadPoolSize(int threadPoolSize) => this;
            public Builder ThreadPriority(int threadPriority) => this;
            public Builder TasksProcessingOrder(QueueProcessingType tasksProcessingType) => this;
            public Builder MemoryCacheSize(int memoryCacheSize) => this;
            public Builder MemoryCacheSizePercentage(int availableMemoryPercent) => this;
            public Builder DiskCacheSize(int maxCacheSize) => this;
            public Builder DiskCacheFileCount(int maxFileCount) => this;
            public Builder WriteDebugLogs() => this;
            public ImageLoaderConfiguration Build() => new ImageLoaderConfiguration();
        }
    }

    public class DisplayImageOptions : Java.Lang.Object
    {
        internal bool ResetView;
        internal int ImageForEmptyUri, ImageOnFail;

        public class Builder : Java.Lang.Object
        {
            readonly DisplayImageOptions options = new DisplayImageOptions();

            public Builder ResetViewBeforeLoading(bool resetViewBeforeLoading) { options.ResetView = resetViewBeforeLoading; return this; }
            public Builder ShowImageForEmptyUri(int imageRes) { options.ImageForEmptyUri = imageRes; return this; }
            public Builder ShowImageOnFail(int imageRes) { options.ImageOnFail = imageRes; return this; }
            public Builder BitmapConfig(Bitmap.Config bitmapConfig) => this;
            public Builder CacheInMemory(bool cacheInMemory) => this;
            public Builder CacheOnDisk(bool cacheOnDisk) => this;
            public DisplayImageOptions Build() => options;
        }
    }
}

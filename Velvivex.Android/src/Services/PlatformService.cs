using System.IO;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Locations;
using Android.Provider;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using MvvmCross;
using Velvivex.Core.Services;
using Uri = Android.Net.Uri;

namespace Velvivex.Android.Services
{
    /// <summary>
    /// The Android side of the core's platform calls: device id, folders, intents for mail, web,
    /// phone and pictures, location and storage permission checks, and the stored push token.
    /// </summary>
    public class PlatformService : IPlatformService
    {
        private static Context CurrentContext => Mvx.IoCProvider.Resolve<IDroidService>().CurrentContext ?? Application.Context;

        public OS OS => OS.Droid;

        public string GetDeviceUDID() => Settings.Secure.GetString(Application.Context.ContentResolver, Settings.Secure.AndroidId);

        // Android shows no network activity indicator.
        public void ShowNetworkIndicator()
        {
        }

        public void HideNetworkIndicator()
        {
        }

        public void SendEmail(string recipients, string subject)
        {
            var intent = new Intent(Intent.ActionSendto, Uri.Parse("mailto:" + recipients));
            intent.PutExtra(Intent.ExtraSubject, subject);
            CurrentContext.StartActivity(intent);
        }

        public void OpenWeb(string url) => CurrentContext.StartActivity(new Intent(Intent.ActionView, Uri.Parse(url)));

        public void MakeCall(string number) => CurrentContext.StartActivity(new Intent(Intent.ActionDial, Uri.Parse("tel:" + number)));

        public string GetResourcePath(string resourceName) => Path.Combine(Application.Context.GetExternalFilesDir(null).AbsolutePath, resourceName);

        public string GetDownloadPath() => global::Android.OS.Environment.GetExternalStoragePublicDirectory(global::Android.OS.Environment.DirectoryPictures).AbsolutePath;

        public void ShowPicture(string photoPath, string contentType)
        {
            var context = CurrentContext;
            var uri = FileProvider.GetUriForFile(context, context.PackageName + ".provider", new Java.IO.File(photoPath));
            context.StartActivity(new Intent(Intent.ActionView, uri) { Type = contentType });
        }

        public Task<bool> HasLocationAccessGrantedAsync()
            => Task.FromResult(ContextCompat.CheckSelfPermission(CurrentContext, global::Android.Manifest.Permission.AccessFineLocation) == Permission.Granted);

        public Task<bool> HasReadWritePhotoAccessGrantedAsync()
            => Task.FromResult(ContextCompat.CheckSelfPermission(CurrentContext, global::Android.Manifest.Permission.WriteExternalStorage) == Permission.Granted);

        /// <summary>
        /// Asks for storage access on the current screen; the answer reaches that screen, so the task
        /// gives the access held now.
        /// </summary>
        public Task<bool> RequestReadWritePhotoAccessAsync()
        {
            if (CurrentContext is Activity activity)
                ActivityCompat.RequestPermissions(activity, new[] { global::Android.Manifest.Permission.WriteExternalStorage }, 12);
            return HasReadWritePhotoAccessGrantedAsync();
        }

        public bool DetectLocationService()
            => ((LocationManager)Application.Context.GetSystemService(Context.LocationService)).IsProviderEnabled(LocationManager.GpsProvider);

        public void GoToLocationSettings() => CurrentContext.StartActivity(new Intent(Settings.ActionLocationSourceSettings));

        /// <summary>
        /// The token MyFirebaseIIDService stored on its last refresh; null before the first one.
        /// </summary>
        public string GetPushToken()
            => Application.Context.GetSharedPreferences("Velvivex", FileCreationMode.Private).GetString("PushToken", null);
    }
}

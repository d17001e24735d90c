// Stand-in for AndroidX.Core.Content (Xamarin.AndroidX.Core): permissions asked of the device, colours from
// the app's values, FileProvider URIs that map back to the file.
using Android.Content;
using Android.Content.PM;
using Android.Stubs;

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        public static Permission CheckSelfPermission(Context context, string permission) => DeviceHost.Current.CheckPermission(permission);
        public static int GetColor(Context context, int id) => context.Resources.GetColor(id);
    }

    public class FileProvider : Java.Lang.Object
    {
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file) =>
            Android.Net.Uri.Parse("content://" + authority + "/files" + file.AbsolutePath);
    }
}

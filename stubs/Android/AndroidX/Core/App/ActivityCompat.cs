// Stand-in for AndroidX.Core.App.ActivityCompat (Xamarin.AndroidX.Core).
using Android.App;

namespace AndroidX.Core.App
{
    public static class ActivityCompat
    {
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode) =>
            activity.RequestPermissions(permissions, requestCode);
    }
}

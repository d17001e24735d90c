// Stand-in for Android.Content.Context of .NET for Android (Mono.Android): what the app reaches through any
// context; the device-wide parts come from Android.Stubs.DeviceHost.
using System;
using System.IO;
using Android.Content.PM;
using Android.Content.Res;
using Android.Locations;
using Android.Runtime;
using Android.Stubs;
using Android.Util;
using Android.Views.InputMethods;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";
        public const string LocationService = "location";

        protected Context()
        {
        }

        protected Context(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public virtual string PackageName => DeviceHost.PackageName;
        public virtual Context ApplicationContext => Android.App.Application.Context;
        public virtual Resources Resources => Resources.App;
        public virtual AssetManager Assets => AssetManager.App;
        public virtual ContentResolver ContentResolver => ContentResolver.Device;
        public virtual PackageManager PackageManager => PackageManager.Device;

        /// <summary>
        /// Only the input-method and location services exist here; any other name gives null, where
        /// Android returns the matching system service.
        /// </summary>
        public virtual Java.Lang.Object GetSystemService(string name) => name switch
        {
            InputMethodService => InputMethodManager.Device,
            LocationService => LocationManager.Device,
            _ => null,
        };

        // The app's own files folder for `type` (e.g. Pictures) on shared storage, in the device's data folder.
        public Java.IO.File GetExternalFilesDir(string type)
        {
            var dir = Path.Combine(DeviceHost.DataDir, "files", type ?? "");
            Directory.CreateDirectory(dir);
            return new Java.IO.File(dir);
        }

        public string GetString(int resId) => Resources.GetString(resId);

        public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs) => new TypedArray(set, attrs);

        /// <summary>
        /// The mode is ignored here; each name maps to one JSON file.
        /// </summary>
        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) =>
            SharedPreferences.Open(Path.Combine(DeviceHost.DataDir, "shared_prefs", name + ".json"));

        public virtual void StartActivity(Intent intent) => DeviceHost.Current.StartActivity(this, intent, -1);
    }
}

// Stand-in for Android.Content.Context of .NET for Android (Mono.Android): what the app reaches through any
// context; the device-wide parts come from Android.Stubs.DeviceHost.
using System;
using System.IO;
using Android.Content.PM;
using Android.Content.Res;
using Android.Runtime;
using Android.Stubs;
using Android.Util;
using Android.Views.InputMethods;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";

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

        public virtual Java.Lang.Object GetSystemService(string name) => name == InputMethodService ? InputMethodManager.Device : null;

        public string GetString(int resId) => Resources.GetString(resId);

        public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs) => new TypedArray(set, attrs);

        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) =>
            SharedPreferences.Open(Path.Combine(DeviceHost.DataDir, "shared_prefs", name + ".json"));

        public virtual void StartActivity(Intent intent) => DeviceHost.Current.StartActivity(this, intent, -1);
    }
}

// Part of the Android stand-in: the host used until a device program sets its own. It runs fragment transactions
// at once, grants permissions and prints toasts; starting activities is left to a device.
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using AndroidX.Fragment.App;

namespace Android.Stubs
{
    public class DefaultDeviceHost : IDeviceHost
    {
        public virtual void StartActivity(Context from, Intent intent, int requestCode) { }
        public virtual void Finish(Activity activity) { }
        public virtual void SetResult(Activity activity, Result resultCode, Intent data) { }
        public virtual bool MoveTaskToBack(Activity activity) => true;
        public virtual void RequestPermissions(Activity activity, string[] permissions, int requestCode) { }
        public virtual Permission CheckPermission(string permission) => Permission.Granted;
        public virtual void ShowDialog(Dialog dialog) { }
        public virtual void DismissDialog(Dialog dialog) { }
        public virtual void ShowToast(string text) => Console.WriteLine("TOAST: " + text);
        public virtual void Commit(FragmentTransaction transaction) => transaction.Run();
    }
}

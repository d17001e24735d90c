// The device's side of the Android stand-in: what the system does when the app asks for it. The device program
// implements this; DeviceHost.Current holds it.
using Android.App;
using Android.Content;
using Android.Content.PM;
using AndroidX.Fragment.App;

namespace Android.Stubs
{
    public interface IDeviceHost
    {
        // Start the activity (or the system screen) the intent names; requestCode >= 0 wants a result.
        void StartActivity(Context from, Intent intent, int requestCode);
        void Finish(Activity activity);
        void SetResult(Activity activity, Result resultCode, Intent data);
        bool MoveTaskToBack(Activity activity);
        void RequestPermissions(Activity activity, string[] permissions, int requestCode);
        Permission CheckPermission(string permission);
        void ShowDialog(Dialog dialog);
        void DismissDialog(Dialog dialog);
        void ShowToast(string text);
        // A committed fragment transaction: run it (transaction.Run()) now or on the UI loop.
        void Commit(FragmentTransaction transaction);
    }
}

using Android.App;
using Android.Content;
using Android.Util;
using Firebase.Iid;

namespace Velvivex.Android
{
    /// <summary>
    /// Exported = false keeps other apps from starting this service, and the intent filter delivers
    /// Firebase token refresh events to it.
    /// </summary>
    [Service(Exported = false), IntentFilter(new[] { "com.google.firebase.INSTANCE_ID_EVENT" })]
    public class MyFirebaseIIDService : FirebaseInstanceIdService
    {
        const string TAG = "MyFirebaseIIDService";
        public override void OnTokenRefresh()
        {
            // The token can be null if no token has been issued yet, and in that case null is
            // stored.
            var refreshedToken = FirebaseInstanceId.Instance.Token;
            Log.Debug(TAG, "Refreshed token received");

            var pref = GetSharedPreferences("Velvivex", FileCreationMode.Private);
            var editor = pref.Edit();

            // The token is written to the "Velvivex" private preferences under the key
            // "PushToken". Commit writes synchronously.
            editor.PutString("PushToken", refreshedToken);
            editor.Commit();

        }
    }
}

// Stand-in for Firebase.Iid (Xamarin.Firebase.Iid): the instance token is generated on the device and kept in
// its data folder; the device makes a new one (RefreshToken) and then calls the app's service OnTokenRefresh.
using System;
using System.IO;
using Android.App;
using Android.Stubs;

namespace Firebase.Iid
{
    public class FirebaseInstanceId : Java.Lang.Object
    {
        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();

        static string TokenFile => Path.Combine(DeviceHost.DataDir, "firebase_token");

        public string Token => File.Exists(TokenFile) ? File.ReadAllText(TokenFile) : RefreshToken();

        // No token made yet: the app's first start.
        internal static bool HasToken => File.Exists(TokenFile);

        public string RefreshToken()
        {
            var token = Guid.NewGuid().ToString("N") + ":" + Guid.NewGuid().ToString("N");
            Directory.CreateDirectory(DeviceHost.DataDir);
            File.WriteAllText(TokenFile, token);
            return token;
        }
    }

    public class FirebaseInstanceIdService : Service
    {
        public virtual void OnTokenRefresh()
        {
        }
    }
}

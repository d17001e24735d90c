// Stand-in for Android.Gms.Common.Apis.GoogleApiClient (Xamarin.GooglePlayServices.Base): connecting always
// succeeds; OnConnected is called on the UI loop.
using Android.Content;
using Android.Gms.Common;
using Android.OS;
using Android.Runtime;
using Android.Stubs;

namespace Android.Gms.Common.Apis
{
    public class Api : Java.Lang.Object
    {
    }

    public class GoogleApiClient : Java.Lang.Object
    {
        readonly IConnectionCallbacks callbacks;

        GoogleApiClient(IConnectionCallbacks callbacks)
        {
            this.callbacks = callbacks;
        }

        public bool IsConnected { get; private set; }

        public void Connect()
        {
            if (IsConnected)
                return;
            IsConnected = true;
            DeviceHost.Loop.Post(() => callbacks?.OnConnected(null));
        }

        public void Disconnect() => IsConnected = false;

        public class Builder : Java.Lang.Object
        {
            readonly IConnectionCallbacks callbacks;

            /// <summary>
            /// The failure listener is never stored, since connecting here cannot fail.
            /// </summary>
            public Builder(Context context, IConnectionCallbacks connectedListener, IOnConnectionFailedListener connectionFailedListener)
            {
                callbacks = connectedListener;
            }

            /// <summary>
            /// The API is not recorded.
            /// </summary>
            public Builder AddApi(Api api) => this;
            public GoogleApiClient Build() => new GoogleApiClient(callbacks);
        }

        public interface IConnectionCallbacks : IJavaObject
        {
            void OnConnected(Bundle connectionHint);
            void OnConnectionSuspended(int cause);
        }

        public interface IOnConnectionFailedListener : IJavaObject
        {
            void OnConnectionFailed(ConnectionResult result);
        }
    }
}

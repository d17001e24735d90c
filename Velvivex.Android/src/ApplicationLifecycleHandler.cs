/*
 * Tracks whether the app is in the foreground or background from activity starts and stops and
 * from memory-trim signals, and publishes a ChangeAppStateMessage through the MvvmCross messenger
 * on each change. The static IsInBackground flag holds the current state, so a message goes out
 * only when that state flips. OnActivityStarted stores the service's current context, and
 * OnActivityStopped reports background only when the stopped activity is that stored object.
 * OnTrimMemory with UiHidden is a second route to background; both routes check the flag, so the
 * first to fire publishes and the other does nothing.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Util;
using Velvivex.Android.Services;
using Velvivex.Core.Messengers;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using Java.Lang;

namespace Velvivex.Android
{
    public class ApplicationLifecycleHandler : Java.Lang.Object, Application.IActivityLifecycleCallbacks, IComponentCallbacks2
    {
        private const string Tag = "ApplicationLifecycleHandler";

        /// <summary>
        /// Starts true, so the first activity start after the process launches publishes
        /// Foreground.
        /// </summary>
        public static bool IsInBackground = true;

        public Context currentContext;

        public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
        {
            
        }

        public void OnActivityDestroyed(Activity activity)
        {
           
        }

        public void OnActivityPaused(Activity activity)
        {
            
        }

        public void OnActivityResumed(Activity activity)
        {
            
        }

        public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
        {
            
        }

        public void OnActivityStarted(Activity activity)
        {
            // Read before the flag check and stored afterwards for OnActivityStopped to compare
            // against; this needs IDroidService in the container, which Setup.CreateApp registers.
            Context ctx = Mvx.IoCProvider.Resolve<IDroidService>().CurrentContext;
            if (IsInBackground)
            {
                // app went to foreground
                Log.Debug(Tag, "app went to foreground");
                IsInBackground = false;

                // A failure to resolve or publish is swallowed, and the flag has already flipped,
                // so the message is not sent again.
                try
                {
                    var messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();
                    ChangeAppStateMessage message = new ChangeAppStateMessage(this, Core.Messengers.AppState.Foreground);
                    messenger.Publish(message);
                }
                catch (Java.Lang.Exception)
                {
                }
            }
            currentContext = ctx;
        }

        public void OnActivityStopped(Activity activity)
        {
            // Stops of any activity other than the stored current one are ignored.
            if (activity == currentContext && !IsInBackground)
            {
                // app went to background
                Log.Debug(Tag, "app went to background");
                IsInBackground = true;

                try
                {
                    var messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();
                    ChangeAppStateMessage message = new ChangeAppStateMessage(this, Core.Messengers.AppState.Background);
                    messenger.Publish(message);
                }
                catch (Java.Lang.Exception)
                {
                }
            }
        }

        public void OnConfigurationChanged(Configuration newConfig)
        {
            
        }

        public void OnLowMemory()
        {
            
        }

        public void OnTrimMemory(TrimMemory level)
        {
            // UiHidden is raised when all of the app's UI is hidden, which covers background cases
            // that the identity check in OnActivityStopped does not match.
            if (level == TrimMemory.UiHidden && !IsInBackground)
            {
                // app went to background
                Log.Debug(Tag, "app went to background");
                IsInBackground = true;
                try
                {
                    var messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();
                    ChangeAppStateMessage message = new ChangeAppStateMessage(this, Core.Messengers.AppState.Background);
                    messenger.Publish(message);
                }
                catch (Java.Lang.Exception)
                {
                }
            }
        }
    }
}

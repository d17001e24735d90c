// Stand-in for MvvmCross.Platforms.Android.Views.IMvxAndroidCurrentTopActivity /
// MvxApplicationCallbacksCurrentTopActivity of MvvmCross 9.0: follows the activities through the application's
// lifecycle callbacks; the top one is the last created, started or resumed that is still alive.
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;

namespace MvvmCross.Platforms.Android.Views
{
    /// <summary>
    /// Top adds an activity only once and makes it current. Pause, stop and save are ignored, so a
    /// paused activity stays on top until another is created, started or resumed, or until it is
    /// destroyed.
    /// </summary>
    public interface IMvxAndroidCurrentTopActivity
    {
        Activity Activity { get; }
        IReadOnlyList<Activity> Activities { get; }
    }

    public class MvxApplicationCallbacksCurrentTopActivity : Java.Lang.Object, Application.IActivityLifecycleCallbacks, IMvxAndroidCurrentTopActivity
    {
        private readonly List<Activity> mActivities = new List<Activity>();

        public Activity Activity { get; private set; }
        public IReadOnlyList<Activity> Activities => mActivities;

        private void Top(Activity activity)
        {
            if (!mActivities.Contains(activity))
                mActivities.Add(activity);
            Activity = activity;
        }

        public void OnActivityCreated(Activity activity, Bundle savedInstanceState) => Top(activity);
        public void OnActivityStarted(Activity activity) => Top(activity);
        public void OnActivityResumed(Activity activity) => Top(activity);
        public void OnActivityPaused(Activity activity) { }
        public void OnActivityStopped(Activity activity) { }
        public void OnActivitySaveInstanceState(Activity activity, Bundle outState) { }

        public void OnActivityDestroyed(Activity activity)
        {
            mActivities.Remove(activity);
            if (Activity == activity)
                Activity = mActivities.LastOrDefault(a => !a.IsFinishing) ?? mActivities.LastOrDefault();
        }
    }
}

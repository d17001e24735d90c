// Stand-in for Android.App.Application of .NET for Android: the app object, Application.Context, and the
// callbacks the activities report their lifecycle to.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;

namespace Android.App
{
    public class Application : ContextWrapper, IComponentCallbacks2
    {
        static Application current;
        readonly List<IActivityLifecycleCallbacks> lifecycle = new List<IActivityLifecycleCallbacks>();
        readonly List<IComponentCallbacks> components = new List<IComponentCallbacks>();

        public Application()
        {
            current = this;
        }

        public Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            current = this;
        }

        /// <summary>
        /// Here, with no Application created yet, this builds one, which also becomes current; on
        /// Android this context is always the app's own Application.
        /// </summary>
        public static Context Context => current ?? new Application();

        public virtual void OnCreate()
        {
        }

        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) => lifecycle.Add(callback);
        public void RegisterComponentCallbacks(IComponentCallbacks callback) => components.Add(callback);

        public virtual void OnTrimMemory(TrimMemory level)
        {
            foreach (var c in components.OfType<IComponentCallbacks2>().ToList())
                c.OnTrimMemory(level);
        }

        public virtual void OnConfigurationChanged(Configuration newConfig)
        {
            foreach (var c in components.ToList())
                c.OnConfigurationChanged(newConfig);
        }

        public virtual void OnLowMemory()
        {
            foreach (var c in components.ToList())
                c.OnLowMemory();
        }

        internal static void Dispatch(Action<IActivityLifecycleCallbacks> call)
        {
            if (current != null)
                foreach (var c in current.lifecycle.ToList())
                    call(c);
        }

        public interface IActivityLifecycleCallbacks : IJavaObject
        {
            void OnActivityCreated(Activity activity, Bundle savedInstanceState);
            void OnActivityStarted(Activity activity);
            void OnActivityResumed(Activity activity);
            void OnActivityPaused(Activity activity);
            void OnActivityStopped(Activity activity);
            void OnActivitySaveInstanceState(Activity activity, Bundle outState);
            void OnActivityDestroyed(Activity activity);
        }
    }
}

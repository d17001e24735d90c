// Stand-in for Android.App.Activity of .NET for Android. What the system does (start, finish, results,
// permissions) goes to the device (Android.Stubs.DeviceHost.Current); the device drives the lifecycle through the
// Perform* methods, in Android's order.
using System;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Stubs;
using Android.Views;

namespace Android.App
{
    public class Activity : ContextWrapper
    {
        public Activity()
        {
            Window = new Window(this);
        }

        public Intent Intent { get; set; }
        public Window Window { get; }
        public bool IsFinishing { get; internal set; }
        public bool IsDestroyed { get; private set; }
        public View CurrentFocus => Window.CurrentFocus;
        public LayoutInflater LayoutInflater => LayoutInflater.FromContext(this);

        public virtual void SetContentView(int layoutResID) => SetContentView(LayoutInflater.Inflate(layoutResID, Window.Content, false));
        public virtual void SetContentView(View view) => Window.SetContentView(view);
        public View FindViewById(int id) => Window.DecorView.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => Window.DecorView.FindViewById<T>(id);

        public void RunOnUiThread(Action action)
        {
            if (DeviceHost.Loop.IsUiThread)
                action();
            else
                DeviceHost.Loop.Post(action);
        }

        public virtual void Finish()
        {
            IsFinishing = true;
            DeviceHost.Current.Finish(this);
        }

        public override void StartActivity(Intent intent) => DeviceHost.Current.StartActivity(this, intent, -1);
        public virtual void StartActivityForResult(Intent intent, int requestCode) => DeviceHost.Current.StartActivity(this, intent, requestCode);
        public void SetResult(Result resultCode) => SetResult(resultCode, null);
        public void SetResult(Result resultCode, Intent data) => DeviceHost.Current.SetResult(this, resultCode, data);
        /// <summary>
        /// nonRoot is ignored here; Android moves the task back only when this activity is the
        /// task's root or nonRoot is true.
        /// </summary>
        public bool MoveTaskToBack(bool nonRoot) => DeviceHost.Current.MoveTaskToBack(this);
        public void RequestPermissions(string[] permissions, int requestCode) => DeviceHost.Current.RequestPermissions(this, permissions, requestCode);

        /// <summary>
        /// Empty here, whereas Android applies the given enter and exit animations to the
        /// transition.
        /// </summary>
        public void OverridePendingTransition(int enterAnim, int exitAnim)
        {
        }

        public virtual void OnBackPressed() => Finish();

        public virtual void OnWindowFocusChanged(bool hasFocus)
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
        }

        /// <summary>
        /// These are empty and nothing checks that overrides call base; Android throws
        /// SuperNotCalledException when an override of OnCreate through OnDestroy skips the base
        /// call.
        /// </summary>
        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnRestart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) { }

        public void PerformCreate(Bundle savedInstanceState)
        {
            OnCreate(savedInstanceState);
            Application.Dispatch(c => c.OnActivityCreated(this, savedInstanceState));
        }

        public void PerformStart()
        {
            OnStart();
            Application.Dispatch(c => c.OnActivityStarted(this));
        }

        public void PerformRestart() => OnRestart();

        public void PerformResume()
        {
            OnResume();
            Application.Dispatch(c => c.OnActivityResumed(this));
        }

        public void PerformPause()
        {
            OnPause();
            Application.Dispatch(c => c.OnActivityPaused(this));
        }

        public void PerformStop()
        {
            OnStop();
            Application.Dispatch(c => c.OnActivityStopped(this));
        }

        public void PerformDestroy()
        {
            IsDestroyed = true;
            OnDestroy();
            Application.Dispatch(c => c.OnActivityDestroyed(this));
        }

        public void PerformNewIntent(Intent intent) => OnNewIntent(intent);
        public void PerformActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);
    }

    public enum Result
    {
        Canceled = 0,
        Ok = -1,
    }
}

// Stand-in for Android.App.Dialog of .NET for Android: a window of views over the activity; the device shows it.
using System;
using Android.Content;
using Android.Stubs;
using Android.Views;

namespace Android.App
{
    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        bool cancelable = true;

        public Dialog(Context context) : this(context, 0)
        {
        }

        public Dialog(Context context, int themeResId)
        {
            Context = context;
            Window = new Window(context);
            OwnerActivity = context as Activity;
        }

        public Context Context { get; }
        public Window Window { get; }
        public Activity OwnerActivity { get; set; }
        public bool IsShowing { get; private set; }
        public View CurrentFocus => Window.CurrentFocus;

        public event EventHandler CancelEvent;
        public event EventHandler DismissEvent;

        /// <summary>
        /// Always returns true and changes nothing, whereas Android applies the feature and reports
        /// whether it is supported.
        /// </summary>
        public bool RequestWindowFeature(int featureId) => true;
        public void SetContentView(View view) => Window.SetContentView(view);
        public void SetCancelable(bool flag) => cancelable = flag;

        /// <summary>
        /// Ignored here; on Android, true makes a touch outside the window cancel the dialog.
        /// </summary>
        public void SetCanceledOnTouchOutside(bool cancel)
        {
        }

        protected virtual void OnCreate(Android.OS.Bundle savedInstanceState)
        {
        }

        public virtual void Show()
        {
            if (IsShowing)
                return;
            if (!created)
            {
                created = true;
                OnCreate(null);
            }
            IsShowing = true;
            DeviceHost.Current.ShowDialog(this);
        }

        bool created;

        public virtual void Dismiss()
        {
            if (!IsShowing)
                return;
            IsShowing = false;
            DeviceHost.Current.DismissDialog(this);
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }

        public virtual void Cancel()
        {
            CancelEvent?.Invoke(this, EventArgs.Empty);
            Dismiss();
        }

        // Back while the dialog is up.
        public virtual void OnBackPressed()
        {
            if (cancelable)
                Cancel();
        }
    }
}

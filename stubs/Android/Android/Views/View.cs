// Stand-in for Android.Views.View of .NET for Android: a view with real state (id, tag, visibility, enabled,
// selected, focus, layout params, parent) that fires Click and Touch when the device touches it.
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Stubs;
using Android.Util;
using Android.Views.Animations;

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        public const string AndroidNs = "http://schemas.android.com/apk/res/android";
        IOnClickListener clickListener;
        EventHandler click;
        EventHandler<TouchEventArgs> touch;

        public View(Context context)
        {
            Context = context;
        }

        public View(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context)
        {
            if (attrs == null)
                return;
            var id = attrs.GetAttributeValue(AndroidNs, "id");
            if (id != null)
                Id = AppResources.Id(id);
            switch (attrs.GetAttributeValue(AndroidNs, "visibility"))
            {
                case "invisible": Visibility = ViewStates.Invisible; break;
                case "gone": Visibility = ViewStates.Gone; break;
            }
            if (attrs.GetAttributeValue(AndroidNs, "enabled") == "false")
                Enabled = false;
            ContentDescription = attrs.GetAttributeValue(AndroidNs, "contentDescription");
            var background = attrs.GetAttributeValue(AndroidNs, "background");
            if (background != null && AppResources.Id(background) != 0)
                Background = Context.Resources.GetDrawable(AppResources.Id(background));
        }

        protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Context Context { get; }
        public int Id { get; set; }
        public virtual ViewStates Visibility { get; set; }
        public virtual bool Enabled { get; set; } = true;
        public bool Clickable { get; set; }
        public string ContentDescription { get; set; }
        public Drawable Background { get; set; }
        public float Alpha { get; set; } = 1f;
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public IViewParent Parent { get; internal set; }
        public ViewTreeObserver ViewTreeObserver { get; } = new ViewTreeObserver();
        public Animation Animation { get; private set; }
        /// <summary>
        /// Android gives the laid-out height, which is 0 before layout; here the root view reports
        /// the display height and every other view 0.
        /// </summary>
        public int Height => RootView == this ? Context.Resources.DisplayMetrics.HeightPixels : 0;
        public View RootView => Parent is View p ? p.RootView : this;
        public bool IsShown => Visibility == ViewStates.Visible && (Parent is not View p || p.IsShown);
        public bool IsFocused => Window.Of(this)?.CurrentFocus == this;
        public IBinder WindowToken => Window.Of(this)?.Token;

        public event EventHandler Click
        {
            add { click += value; Clickable = true; }
            remove { click -= value; }
        }

        public event EventHandler<TouchEventArgs> Touch
        {
            add => touch += value;
            remove => touch -= value;
        }

        public void SetOnClickListener(IOnClickListener l)
        {
            clickListener = l;
            Clickable = l != null || click != null;
        }

        /// <summary>
        /// Android's performClick runs the listener even when the view is disabled; here a disabled
        /// view gives false. Click and SetOnClickListener are kept apart and both run, unlike .NET
        /// for Android, where one replaces the other.
        /// </summary>
        public virtual bool PerformClick()
        {
            if (!Enabled)
                return false;
            clickListener?.OnClick(this);
            click?.Invoke(this, EventArgs.Empty);
            return clickListener != null || click != null;
        }

        // Touch handlers first (Handled starts true, as on .NET for Android), then OnTouchEvent.
        public virtual bool DispatchTouchEvent(MotionEvent e)
        {
            if (touch != null)
            {
                var args = new TouchEventArgs(true, e);
                touch(this, args);
                if (args.Handled)
                    return true;
            }
            return OnTouchEvent(e);
        }

        /// <summary>
        /// On Android a disabled but clickable view still consumes the touch; here it gives false.
        /// Any Up clicks here, wherever the finger lifts.
        /// </summary>
        public virtual bool OnTouchEvent(MotionEvent e)
        {
            if (!Clickable || !Enabled)
                return false;
            if (e.Action == MotionEventActions.Up)
                PerformClick();
            return true;
        }

        public virtual View FindViewById(int id) => id != 0 && Id == id ? this : null;

        // A Java-side view asked for as the binding class that wraps it comes back as that class's peer.
        public T FindViewById<T>(int id) where T : View
        {
            var view = FindViewById(id);
            if (view == null || view is T)
                return (T)view;
            if (!Jni.IsBound(typeof(T)))
                throw new InvalidCastException("Unable to convert instance of type '" + view.GetType().FullName + "' to type '" + typeof(T).FullName + "'.");
            return (T)GetObject(view.Handle, JniHandleOwnership.DoNotTransfer, typeof(T));
        }

        /// <summary>
        /// Unlike Android, focusability and Enabled are not checked, so any visible view in a
        /// window takes focus.
        /// </summary>
        public virtual bool RequestFocus()
        {
            var window = Window.Of(this);
            if (window == null || Visibility != ViewStates.Visible)
                return false;
            window.CurrentFocus = this;
            return true;
        }

        // Animations are not drawn: they end at once (on the UI loop, as after their frames).
        public void StartAnimation(Animation animation)
        {
            Animation = animation;
            animation.Start(this);
        }

        /// <summary>
        /// Draws nothing and schedules nothing, unlike Android.
        /// </summary>
        public void Invalidate()
        {
        }

        public void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);

        public void GetWindowVisibleDisplayFrame(Rect outRect) =>
            outRect.Set(0, 0, Context.Resources.DisplayMetrics.WidthPixels, Context.Resources.DisplayMetrics.HeightPixels);

        public interface IOnClickListener : IJavaObject
        {
            void OnClick(View v);
        }

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e)
            {
                Handled = handled;
                Event = e;
            }

            public bool Handled { get; set; }
            public MotionEvent Event { get; }
        }
    }

    public interface IViewParent : IJavaObject
    {
    }
}

// Stand-in for AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout (Xamarin.AndroidX.SwipeRefreshLayout): a
// downward drag of the finger over it fires Refresh.
using System;
using Android.Content;
using Android.Util;
using Android.Views;

namespace AndroidX.SwipeRefreshLayout.Widget
{
    /// <summary>
    /// Fires Refresh on release over 100 pixels below the press; AndroidX also requires that the
    /// child cannot scroll up.
    /// </summary>
    public class SwipeRefreshLayout : ViewGroup
    {
        float downY;

        public SwipeRefreshLayout(Context context) : base(context)
        {
        }

        public SwipeRefreshLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public bool Refreshing { get; set; }

        public event EventHandler Refresh;

        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            if (ev.Action == MotionEventActions.Down)
                downY = ev.GetY();
            return ev.Action != MotionEventActions.Down && ev.GetY() - downY > 100;
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            if (e.Action == MotionEventActions.Down)
                downY = e.GetY();
            else if (e.Action == MotionEventActions.Up && e.GetY() - downY > 100)
            {
                Refreshing = true;
                Refresh?.Invoke(this, EventArgs.Empty);
            }
            return true;
        }
    }
}

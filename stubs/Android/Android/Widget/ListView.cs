// Stand-in for Android.Widget.AbsListView and ListView of .NET for Android: header, rows and footer views as
// children; an upward drag of the finger scrolls to the end, which the scroll listener hears.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public abstract class AbsListView : AdapterView
    {
        const int VisibleRows = 10;
        IOnScrollListener scrollListener;
        float downY;

        protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public void SetOnScrollListener(IOnScrollListener l) => scrollListener = l;

        public void SmoothScrollToPosition(int position)
        {
            int visible = Math.Min(VisibleRows, Count);
            scrollListener?.OnScrollStateChanged(this, ScrollState.TouchScroll);
            scrollListener?.OnScroll(this, Math.Clamp(position - visible + 1, 0, Math.Max(0, Count - visible)), visible, Count);
            scrollListener?.OnScrollStateChanged(this, ScrollState.Idle);
        }

        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            if (ev.Action == MotionEventActions.Down)
                downY = ev.GetY();
            // Android uses the device's touch slop as the threshold, not a fixed 50 pixels.
            return ev.Action == MotionEventActions.Move && Math.Abs(ev.GetY() - downY) > 50;
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            if (e.Action == MotionEventActions.Down)
                downY = e.GetY();
            else if (e.Action == MotionEventActions.Up && downY - e.GetY() > 50)
                SmoothScrollToPosition(Count - 1);
            return true;
        }

        public interface IOnScrollListener : IJavaObject
        {
            void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount);
            void OnScrollStateChanged(AbsListView view, [GeneratedEnum] ScrollState scrollState);
        }
    }

    public enum ScrollState
    {
        Idle = 0,
        TouchScroll = 1,
    }

    public class ListView : AbsListView
    {
        readonly List<View> headers = new List<View>(), footers = new List<View>();

        public ListView(Context context) : base(context, null)
        {
        }

        public ListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        // With header or footer views the adapter comes back wrapped in a HeaderViewListAdapter, as on Android.
        public virtual IListAdapter Adapter
        {
            get => (IListAdapter)RawAdapter;
            set => RawAdapter = headers.Count + footers.Count > 0 && value != null ? new HeaderViewListAdapter(headers, footers, value) : value;
        }

        public int HeaderViewsCount => headers.Count;

        /// <summary>
        /// Android rewraps an adapter already set and refreshes the rows. Here the rows shown
        /// change only when Adapter is set again or the data changes.
        /// </summary>
        public void AddHeaderView(View v) => headers.Add(v);
        public void AddFooterView(View v) => footers.Add(v);
    }
}

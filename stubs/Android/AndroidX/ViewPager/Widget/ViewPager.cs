// Stand-in for AndroidX.ViewPager.Widget (Xamarin.AndroidX.ViewPager): shows its adapter's current page; the
// other pages' views stay in it hidden.
using System;
using Android.Content;
using Android.Util;
using Android.Views;

namespace AndroidX.ViewPager.Widget
{
    public class ViewPager : ViewGroup
    {
        PagerAdapter adapter;

        public ViewPager(Context context) : base(context)
        {
        }

        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public int CurrentItem { get; private set; }
        public int OffscreenPageLimit { get; set; } = 1;

        public event EventHandler<PageSelectedEventArgs> PageSelected;

        public PagerAdapter Adapter
        {
            get => adapter;
            set
            {
                adapter = value;
                CurrentItem = 0;
                Populate();
            }
        }

        public void SetCurrentItem(int item, bool smoothScroll)
        {
            // Out-of-range items are ignored here; AndroidX clamps them to the first or last page.
            if (adapter == null || item < 0 || item >= adapter.Count)
                return;
            bool changed = item != CurrentItem;
            CurrentItem = item;
            Populate();
            if (changed)
                PageSelected?.Invoke(this, new PageSelectedEventArgs(item));
        }

        void Populate()
        {
            if (adapter == null || adapter.Count == 0)
                return;
            // Calls InstantiateItem on each populate, even for a page already added; other pages
            // are hidden, not destroyed, and OffscreenPageLimit goes unread.
            var current = adapter.ViewOf(adapter.InstantiateItem(this, CurrentItem));
            for (int i = 0; i < ChildCount; i++)
                GetChildAt(i).Visibility = GetChildAt(i) == current ? ViewStates.Visible : ViewStates.Gone;
        }

        public class PageSelectedEventArgs : EventArgs
        {
            public PageSelectedEventArgs(int position)
            {
                Position = position;
            }

            public int Position { get; }
        }
    }

    public abstract class PagerAdapter : Java.Lang.Object
    {
        protected PagerAdapter()
        {
        }

        public abstract int Count { get; }
        public abstract Java.Lang.Object InstantiateItem(ViewGroup container, int position);

        // The view that shows an instantiated item.
        public virtual View ViewOf(Java.Lang.Object item) => item as View;
    }
}

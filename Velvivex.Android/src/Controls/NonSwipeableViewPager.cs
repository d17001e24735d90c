/*
 * ViewPager that returns false from both touch hooks, so it neither intercepts nor consumes
 * touches and the user cannot swipe pages. Pages can still change from code.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using AndroidX.ViewPager.Widget;

namespace Velvivex.Android.Controls
{
    public class NonSwipeableViewPager : ViewPager
    {
        public NonSwipeableViewPager(Context context) : base(context)
        {

        }

        public NonSwipeableViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
        {

        }

        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            return false;
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            return false;
        }
    }
}

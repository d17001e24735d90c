/*
 * ViewPager that ignores swipe gestures: it neither intercepts nor consumes touches, so swiping
 * never changes the page and touches still reach the page contents.
 */
using Android.Content;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace velvivex.droid.Controls
{
    public class NonSwipeableViewPager : ViewPager
    {
        public NonSwipeableViewPager(Context context)
            : base(context)
        {
        }
        public NonSwipeableViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            //return false means no intercept
            return false;
        }

        /// <summary>
        /// Returning false also lets the touch pass back to the parent.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            //return false means no touch
            return false;
        }
    }
}

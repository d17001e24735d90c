/*
 * Pull-to-refresh layout that turns each pull into a bindable Swipe command call with a null
 * parameter.
 */
using Android.Content;
using Android.Support.V4.Widget;
using Android.Util;
using System.Windows.Input;

namespace velvivex.droid.Controls
{
    public class MySwipeRefreshLayout : SwipeRefreshLayout
    {
        public ICommand Swipe { get; set; }

        public MySwipeRefreshLayout(Context context)
           : base(context)
        {
            Init();
        }

        public MySwipeRefreshLayout(Context context, IAttributeSet attribute)
           : base(context, attribute)
        {
            Init();
        }

        private void Init()
        {
            Refresh += (sender, args) =>
            {
                // The spinner is hidden at once, before the command runs, so it never waits for
                // the command to finish.
                Refreshing = false;
                Swipe?.Execute(null);
            };
        }
    }
}

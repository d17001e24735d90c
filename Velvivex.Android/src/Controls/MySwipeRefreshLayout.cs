/*
 * Pull-to-refresh layout that hides its spinner at once when the refresh gesture fires, then runs
 * the Swipe command with a null argument. Nothing runs when Swipe is null.
 */
using Android.Content;
using Android.Util;
using AndroidX.SwipeRefreshLayout.Widget;
using System.Windows.Input;

namespace Velvivex.Android.Controls
{
    public class MySwipeRefreshLayout : SwipeRefreshLayout
    {
        public ICommand Swipe { get; set; }

        public MySwipeRefreshLayout(Context context) : base(context)
        {
            Init();
        }

        public MySwipeRefreshLayout(Context context, IAttributeSet attribute) : base(context, attribute)
        {
            Init();
        }

        private void Init()
        {
            this.Refresh += (sender, args) =>
            {
                Refreshing = false;
                Swipe?.Execute(null);
            };
        }
    }
}

// Stand-in for AndroidX.CoordinatorLayout.Widget.CoordinatorLayout (Xamarin.AndroidX.CoordinatorLayout).
using Android.Content;
using Android.Util;
using Android.Views;

namespace AndroidX.CoordinatorLayout.Widget
{
    public class CoordinatorLayout : ViewGroup
    {
        public CoordinatorLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}

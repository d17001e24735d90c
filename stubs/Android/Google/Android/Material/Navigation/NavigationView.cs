// Stand-in for Google.Android.Material.Navigation.NavigationView (Xamarin.Google.Android.Material).
using Android.Content;
using Android.Util;
using Android.Widget;

namespace Google.Android.Material.Navigation
{
    public class NavigationView : FrameLayout
    {
        public NavigationView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}

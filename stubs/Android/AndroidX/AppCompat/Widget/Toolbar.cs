// Stand-in for AndroidX.AppCompat.Widget.Toolbar (Xamarin.AndroidX.AppCompat).
using Android.Content;
using Android.Util;
using Android.Views;

namespace AndroidX.AppCompat.Widget
{
    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}

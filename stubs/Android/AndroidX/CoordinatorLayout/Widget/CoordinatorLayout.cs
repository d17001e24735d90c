// Stand-in for AndroidX.CoordinatorLayout.Widget of Xamarin.AndroidX.CoordinatorLayout (CreateClaimView imports
// the namespace).
namespace AndroidX.CoordinatorLayout.Widget
{
    public sealed class CoordinatorLayout : Java.Lang.Object
    {
    }
}

// Stand-in for Google.Android.Material.Navigation of Xamarin.Google.Android.Material (MainView imports the namespace).
namespace Google.Android.Material.Navigation
{
    public sealed class NavigationView : Java.Lang.Object
    {
    }
}

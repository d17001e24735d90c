// Stand-in for AndroidX.AppCompat.Widget of Xamarin.AndroidX.AppCompat (ChecklistView imports the namespace).
namespace AndroidX.AppCompat.Widget
{
    public sealed class Toolbar : Java.Lang.Object
    {
    }
}

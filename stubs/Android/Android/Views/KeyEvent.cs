// Stand-in for Android.Views.KeyEvent of .NET for Android (no hardware keys here; editor actions carry none).
namespace Android.Views
{
    public sealed class KeyEvent : Java.Lang.Object
    {
    }
}

// Stand-in for Android.Widget.Toast of .NET for Android: shown on the device.
using Android.Content;
using Android.Stubs;

namespace Android.Widget
{
    public class Toast : Java.Lang.Object
    {
        Toast(string text)
        {
            Text = text;
        }

        public string Text { get; }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);

        public void Show() => DeviceHost.Current.ShowToast(Text);
    }

    public enum ToastLength
    {
        Short = 0,
        Long = 1,
    }
}

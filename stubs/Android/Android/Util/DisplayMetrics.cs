// Stand-in for Android.Util.DisplayMetrics of .NET for Android: the device's screen (1080x1920, density 3, 480 dpi).
namespace Android.Util
{
    public sealed class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; } = 3f;
        public int WidthPixels { get; } = 1080;
        public int HeightPixels { get; } = 1920;
    }
}

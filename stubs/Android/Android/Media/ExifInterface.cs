// Stand-in for Android.Media.ExifInterface of .NET for Android: the orientation tag read by SkiaSharp.
using SkiaSharp;

namespace Android.Media
{
    public class ExifInterface : Java.Lang.Object
    {
        public const string TagOrientation = "Orientation";
        readonly string path;

        public ExifInterface(string filename)
        {
            path = filename;
        }

        public int GetAttributeInt(string tag, int defaultValue)
        {
            using var codec = SKCodec.Create(path);
            var origin = codec == null ? 0 : (int)codec.EncodedOrigin;
            return tag == TagOrientation && origin > 1 ? origin : defaultValue;
        }
    }

    public enum Orientation
    {
        Rotate180 = 3,
        Rotate90 = 6,
        Rotate270 = 8,
    }
}

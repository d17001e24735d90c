// Stand-in for Android.Graphics.BitmapFactory of .NET for Android: decoding by SkiaSharp (null when the data
// is no image).
using System.IO;
using SkiaSharp;

namespace Android.Graphics
{
    public static class BitmapFactory
    {
        // SkiaSharp throws on data it has no codec for (an empty file too).
        static Bitmap Wrap(System.Func<SKBitmap> decode)
        {
            try
            {
                var b = decode();
                return b == null ? null : new Bitmap(b, Bitmap.Config.Argb8888);
            }
            catch (System.ArgumentNullException)
            {
                return null;
            }
        }

        public static Bitmap DecodeByteArray(byte[] data, int offset, int length) => Wrap(() => SKBitmap.Decode(new System.ReadOnlySpan<byte>(data, offset, length)));

        public static Bitmap DecodeStream(Stream stream)
        {
            using var copy = new MemoryStream();
            stream.CopyTo(copy);
            return Wrap(() => SKBitmap.Decode(copy.ToArray()));
        }

        public static Bitmap DecodeFile(string pathName) => File.Exists(pathName) ? Wrap(() => SKBitmap.Decode(pathName)) : null;
    }
}

// Stand-in for Android.Graphics.Bitmap of .NET for Android: pixels held by SkiaSharp.
using System.IO;
using SkiaSharp;

namespace Android.Graphics
{
    public sealed class Bitmap : Java.Lang.Object
    {
        readonly Config config;

        internal Bitmap(SKBitmap bitmap, Config config)
        {
            Skia = bitmap;
            this.config = config;
        }

        internal SKBitmap Skia { get; private set; }
        public int Width => Skia.Width;
        public int Height => Skia.Height;

        /// <summary>
        /// Pixels are always 32-bit RGBA whatever config is asked for; the config is only recorded
        /// and returned by GetConfig, while Android's Rgb565 uses 16-bit pixels.
        /// </summary>
        public static Bitmap CreateBitmap(int width, int height, Config config) =>
            new Bitmap(new SKBitmap(new SKImageInfo(width, height, SKColorType.Rgba8888, SKAlphaType.Premul)), config);

        // The (x, y, width, height) part of source drawn through `m` (scale, rotation).
        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height, Matrix m, bool filter)
        {
            var rect = m.Skia.MapRect(SKRect.Create(width, height));
            var result = CreateBitmap((int)System.Math.Round(rect.Width), (int)System.Math.Round(rect.Height), source.config);
            using var canvas = new SKCanvas(result.Skia);
            canvas.Translate(-rect.Left, -rect.Top);
            canvas.Concat(m.Skia);
            using var paint = new SKPaint { IsAntialias = filter };
            canvas.DrawBitmap(source.Skia, SKRect.Create(x, y, width, height), SKRect.Create(width, height), paint);
            return result;
        }

        public Config GetConfig() => config;

        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            using var data = Skia.Encode(format == CompressFormat.Jpeg ? SKEncodedImageFormat.Jpeg : SKEncodedImageFormat.Png, quality);
            data.SaveTo(stream);
            return true;
        }

        public void Recycle()
        {
            Skia?.Dispose();
            Skia = null;
        }

        public sealed class Config : Java.Lang.Object
        {
            public static readonly Config Argb8888 = new Config();
            public static readonly Config Rgb565 = new Config();
        }

        public sealed class CompressFormat : Java.Lang.Object
        {
            public static readonly CompressFormat Png = new CompressFormat();
            public static readonly CompressFormat Jpeg = new CompressFormat();
        }
    }
}

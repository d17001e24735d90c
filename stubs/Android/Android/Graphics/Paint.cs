// Stand-in for Android.Graphics.Paint of .NET for Android (SkiaSharp's paint).
using SkiaSharp;

namespace Android.Graphics
{
    public class Paint : Java.Lang.Object
    {
        internal SKPaint Skia { get; } = new SKPaint { Color = SKColors.Black, TextSize = 12 };

        public Paint()
        {
        }

        public Color Color
        {
            get => new Color((int)(uint)Skia.Color);
            set => Skia.Color = (uint)value.ToArgb();
        }

        public int Alpha
        {
            get => Skia.Color.Alpha;
            set => Skia.Color = Skia.Color.WithAlpha((byte)value);
        }

        public float TextSize
        {
            get => Skia.TextSize;
            set => Skia.TextSize = value;
        }

        public bool AntiAlias
        {
            get => Skia.IsAntialias;
            set => Skia.IsAntialias = value;
        }

        public float StrokeWidth
        {
            get => Skia.StrokeWidth;
            set => Skia.StrokeWidth = value;
        }

        public void SetStyle(Style style) => Skia.Style = style == Style.Stroke ? SKPaintStyle.Stroke : style == Style.Fill ? SKPaintStyle.Fill : SKPaintStyle.StrokeAndFill;
        public void SetXfermode(PorterDuffXfermode mode) => Skia.BlendMode = mode.Mode == PorterDuff.Mode.Clear ? SKBlendMode.Clear : SKBlendMode.SrcOver;

        public sealed class Style : Java.Lang.Object
        {
            public static readonly Style Fill = new Style();
            public static readonly Style Stroke = new Style();
        }
    }
}

// Stand-in for Android.Graphics.Matrix of .NET for Android (SkiaSharp's matrix).
using SkiaSharp;

namespace Android.Graphics
{
    public class Matrix : Java.Lang.Object
    {
        internal SKMatrix Skia { get; private set; } = SKMatrix.Identity;

        public bool PostScale(float sx, float sy)
        {
            Skia = Skia.PostConcat(SKMatrix.CreateScale(sx, sy));
            return true;
        }

        public bool PreRotate(float degrees)
        {
            Skia = Skia.PreConcat(SKMatrix.CreateRotationDegrees(degrees));
            return true;
        }
    }
}

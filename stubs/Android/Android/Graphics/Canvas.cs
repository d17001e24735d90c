// Stand-in for Android.Graphics.Canvas of .NET for Android: draws on a bitmap with SkiaSharp.
using SkiaSharp;

namespace Android.Graphics
{
    public class Canvas : Java.Lang.Object
    {
        readonly SKCanvas canvas;

        public Canvas(Bitmap bitmap)
        {
            canvas = new SKCanvas(bitmap.Skia);
        }

        public void DrawColor(Color color) => canvas.Clear((uint)color.ToArgb());
        public void DrawBitmap(Bitmap bitmap, float left, float top, Paint paint) => canvas.DrawBitmap(bitmap.Skia, left, top, paint?.Skia);
        public void DrawText(string text, float x, float y, Paint paint) => canvas.DrawText(text, x, y, paint.Skia);
        public void DrawPath(Path path, Paint paint) => canvas.DrawPath(path.Skia, paint.Skia);
        public void DrawCircle(float cx, float cy, float radius, Paint paint) => canvas.DrawCircle(cx, cy, radius, paint.Skia);
    }
}

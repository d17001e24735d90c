// Stand-in for Android.Graphics.Drawables of .NET for Android: a colour or a bitmap, with a colour filter.
using Android.Content.Res;

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        public int ResourceId { get; internal set; }
        public Color? ColorFilter { get; private set; }

        /// <summary>
        /// This stub ignores the mode, unlike Android, which builds its filter from both colour and
        /// mode.
        /// </summary>
        public void SetColorFilter(Color color, PorterDuff.Mode mode) => ColorFilter = color;
        public void ClearColorFilter() => ColorFilter = null;
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color)
        {
            Color = color;
        }

        public Color Color { get; }
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Resources res, Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public Bitmap Bitmap { get; }
    }
}

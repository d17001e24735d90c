// Stand-in for Android.Widget.ImageView of .NET for Android: keeps its drawable (a bitmap or a resource) and
// colour filter; android:src is read from the layout.
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Stubs;
using Android.Util;

namespace Android.Widget
{
    public class ImageView : Views.View
    {
        public ImageView(Context context) : base(context)
        {
        }

        public ImageView(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            var src = attrs?.GetAttributeValue(AndroidNs, "src");
            if (src != null && AppResources.Id(src) != 0)
                SetImageResource(AppResources.Id(src));
        }

        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Drawable Drawable { get; private set; }
        public Color? ColorFilter { get; private set; }

        public virtual void SetImageResource(int resId) => Drawable = resId == 0 ? null : Context.Resources.GetDrawable(resId);
        public virtual void SetImageBitmap(Bitmap bm) => Drawable = bm == null ? null : new BitmapDrawable(Context.Resources, bm);
        public virtual void SetImageDrawable(Drawable drawable) => Drawable = drawable;
        /// <summary>
        /// The colour is only stored; Android builds a colour filter from it and tints the drawn
        /// image.
        /// </summary>
        public void SetColorFilter(Color color) => ColorFilter = color;
        public void ClearColorFilter() => ColorFilter = null;
    }
}

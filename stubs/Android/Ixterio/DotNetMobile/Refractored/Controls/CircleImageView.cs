// Stand-in for the circle image view control (Refractored CircleImageView): an ImageView (the circle crop is
// a drawing detail).
using Android.Content;
using Android.Util;
using Android.Widget;

namespace Ixterio.DotNetMobile.Refractored.Controls
{
    public class CircleImageView : ImageView
    {
        public CircleImageView(Context context) : base(context)
        {
        }

        public CircleImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public CircleImageView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }
    }
}

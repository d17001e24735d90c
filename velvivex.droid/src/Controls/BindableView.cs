/*
 * View whose background color can be bound as a hex string, applied through SetBackgroundColor
 * whenever the BackgroundColor property is assigned.
 */
using Android.Widget;
using Android.Content;
using Android.Util;
using Android.Graphics;
namespace velvivex.droid.Controls
{
    public class BindableView : Android.Views.View
    {
        string mBackgroundColor;
        public BindableView(Context context) : base(context)
        {
        }

        public BindableView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public BindableView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }



        public string BackgroundColor
        {
            get
            {
                return mBackgroundColor;
            }

            set
            {
                mBackgroundColor = value;
                if (!string.IsNullOrEmpty(mBackgroundColor))
                {
                    // A '#' is prepended, so the value carries only the digits: "FF0000" becomes
                    // "#FF0000", and "80FF0000" adds an alpha byte. Null or empty is stored but
                    // keeps the current background.
                    SetBackgroundColor(Color.ParseColor($"#{mBackgroundColor}"));
                }
            }
        }
    }
}

/*
 * Extends the Android View with a string property that, when set to a non-empty hex color,
 * recolors the view's background; the three constructors only pass their arguments on to the base
 * View.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;

namespace Velvivex.Android.Controls
{
    public class BindableView : View
    {
        #region Constructors

        public BindableView(Context context) : base(context)
        {
        }

        public BindableView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public BindableView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }
        #endregion

        #region Properties
        string mBackgroundColor;

        public string BackgroundColor
        {
            get { return mBackgroundColor; }
            set
            {
                mBackgroundColor = value;
                // Null or empty text is stored but leaves the current background unchanged.
                if (!string.IsNullOrEmpty(mBackgroundColor))
                {
                    // The value is expected without a leading '#', e.g. "FF0000" becomes
                    // "#FF0000"; Color.ParseColor throws on text it cannot parse.
                    this.SetBackgroundColor(Color.ParseColor($"#{mBackgroundColor}"));
                }
            }
        }
        #endregion

    }
}

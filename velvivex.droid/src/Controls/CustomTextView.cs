/*
 * TextView whose typeface is loaded from an asset file path given through the FontText property
 * and applied with normal style.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;
namespace velvivex.droid.Controls
{
    public class CustomTextView : TextView
    {
        string mTintColor;
        /// <summary>
        /// The default path is only stored; the inflated typeface stays until FontText is assigned.
        /// </summary>
        string mFontText = "fonts/SFUIText-Bold.ttf";

        public CustomTextView(Context context) : base(context)
        {
        }

        public CustomTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public CustomTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public string FontText
        {
            get
            {
                return mFontText;
            }

            set
            {
                mFontText = value;
                // Null or empty is stored but keeps the current typeface.
                if (!string.IsNullOrEmpty(mFontText))
                {
                    var typefront = Typeface.CreateFromAsset(Context.Assets, mFontText);
                    SetTypeface(typefront, TypefaceStyle.Normal);
                }
            }
        }

        public string TintColor
        {
            get
            {
                return mTintColor;
            }
        }
    }
}

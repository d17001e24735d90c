/*
 * A TextView that always renders with a bundled asset font, applied in every constructor including
 * the JNI handle one. The Font property swaps the typeface for another asset path, and a null or
 * empty value restores the default. TintColor only exposes a backing field that nothing in this
 * file assigns.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;
using Java.Lang;

namespace Velvivex.Android.Controls
{
    public class CustomTextView : TextView
    {
        /// <summary>
        /// Asset-relative path. CreateFromAsset throws if it is absent from the assets folder.
        /// </summary>
        private static string DEFAULT_FONT = "fonts/SFUIText-Regular.ttf";
        private string mTintColor;
        private string mFont = DEFAULT_FONT;


        public CustomTextView(Context context) : base(context)
        {
            Init();
        }

        public CustomTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }

        public CustomTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Init();
        }

        public CustomTextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Init();
        }

        protected CustomTextView(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Init();
        }


        private void Init()
        {
            Typeface = Typeface.CreateFromAsset(Context.Assets, DEFAULT_FONT);
        }


        /// <summary>
        /// Each assignment creates a fresh Typeface from assets. An empty value is stored as given
        /// but renders with the default face.
        /// </summary>
        public string Font
        {
            get
            {
                return mFont;
            }
            set
            {
                mFont = value;

                if (!string.IsNullOrEmpty(mFont))
                {
                    Typeface = Typeface.CreateFromAsset(Context.Assets, mFont);
                    
                }
                else
                {
                    Typeface = Typeface.CreateFromAsset(Context.Assets, DEFAULT_FONT);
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

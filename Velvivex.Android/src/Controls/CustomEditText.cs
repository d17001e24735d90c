/*
 * An EditText that always renders with a bundled asset font. Every constructor, including the JNI
 * handle constructor used when the runtime re-creates the managed peer, applies the default font.
 * The Font property can later swap in another asset path or restore the default.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;
using Java.Lang;

namespace Velvivex.Android.Controls
{
    public class CustomEditText : EditText
    {
        /// <summary>
        /// Path relative to the app's assets folder. Typeface.CreateFromAsset throws if no asset
        /// exists at that path.
        /// </summary>
        private static string DEFAULT_FONT = "fonts/SFUIText-Regular.ttf";
        private string mFont = DEFAULT_FONT;

        public CustomEditText(Context context) : base(context)
        {
            Init();
        }

        public CustomEditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }

        public CustomEditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Init();
        }

        public CustomEditText(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Init();
        }

        protected CustomEditText(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Init();
        }


        private void Init()
        {
            // Runs in every constructor, so the default face is applied before any layout or
            // binding code sets Font.
            Typeface = Typeface.CreateFromAsset(this.Context.Assets, DEFAULT_FONT);
        }


        /// <summary>
        /// Assigning a font loads a new Typeface from assets each time, with no caching. A null or
        /// empty value reverts to the default font, but it is still stored as given, so the getter
        /// then returns that null or empty value.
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
                    this.Typeface = Typeface.CreateFromAsset(this.Context.Assets, mFont);
                    
                }
                else
                {
                    this.Typeface = Typeface.CreateFromAsset(this.Context.Assets, DEFAULT_FONT);
                }
            }
        }

     }
}

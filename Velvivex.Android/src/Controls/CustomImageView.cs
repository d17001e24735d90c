/*
 * An ImageView that can show an image from a URL, a byte array, a resource id or a layout-declared
 * drawable, and can tint its content with a color string. Init reads the custom "image" attribute
 * and keeps it in mImage as the fallback shown when the URL is cleared. Byte arrays are decoded
 * locally, and the last decoded bitmap is recycled before it is replaced. URLs are loaded through
 * the shared Universal Image Loader with memory and disk caching.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Widget;
using Com.Nostra13.Universalimageloader.Core;
using _Microsoft.Android.Resource.Designer;

namespace Velvivex.Android.Controls
{
    public class CustomImageView : ImageView
    {
        /// <summary>
        /// Drawable taken from the layout attribute. It is restored when ImageUrl is set to null or
        /// empty.
        /// </summary>
        private Drawable mImage;

        private string mImageUrl;
        private byte[] mImageByteArray;
        /// <summary>
        /// The bitmap this view last decoded from ImageByteArray. It is kept only so it can be
        /// recycled on the next assignment.
        /// </summary>
        private Bitmap oldBitmap = null;

        private int mImageResouce;

        private string mTintColor;

        public CustomImageView(Context context, IAttributeSet attrs): base(context, attrs)
        {
            Init(attrs);
        }

        public CustomImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Init(attrs);
        }

        public string ImageUrl
        {
            get
            {
                return mImageUrl;
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    // Do not reload the url if they are the same
                    if (mImageUrl == value)
                        return;

                    mImageUrl = value;

                    ImageLoader loader = ImageLoader.Instance;
                    // Unlike CircleImageView, these options neither reset the view before loading
                    // nor set empty or failure images, so the old content stays visible until the
                    // load completes.
                    var options = new DisplayImageOptions.Builder()
                                        .BitmapConfig(Bitmap.Config.Rgb565)
                                        .CacheInMemory(true)
                                        .CacheOnDisk(true)
                                        .Build();
                    loader.DisplayImage(mImageUrl, this, options);
                }
                else
                {
                    mImageUrl = value;
                    // Clearing the URL shows the layout drawable if one was declared, and
                    // transparent otherwise.
                    if (mImage != null)
                        SetImageDrawable(mImage);
                    else
                        SetImageResource(global::Android.Resource.Color.Transparent);
                }
            }

        }

        public byte[] ImageByteArray
        {
            get
            {
                return mImageByteArray;
            }
            set
            {
                mImageByteArray = value;

                // Recycling happens before the null check, so assigning null also frees the
                // previous decoded bitmap.
                if (oldBitmap != null)
                {
                    oldBitmap.Recycle();
                    oldBitmap = null;
                }

                if (mImageByteArray == null)
                {
                    SetImageResource(global::Android.Resource.Color.Transparent);
                }
                else
                {
                    try
                    {
                        if (ImageByteArray != null)
                        {
                            Bitmap newBitmap = BitmapFactory.DecodeByteArray(ImageByteArray, 0, ImageByteArray.Length);
                            SetImageBitmap(newBitmap);
                            oldBitmap = newBitmap;
                        }
                        else
                        {
                            SetImageResource(global::Android.Resource.Color.Transparent);
                        }
                    }
                    catch (Exception)
                    {
                        // Any exception thrown while decoding leaves the view transparent.
                        SetImageResource(global::Android.Resource.Color.Transparent);
                    }
                }
            }
        }

        public int ImageResouce
        {
            get
            {
                return mImageResouce;
            }
            set
            {
                mImageResouce = value;
                // Zero is treated as "no resource". The value is stored but the current image is
                // left unchanged.
                if (mImageResouce != 0)
                    SetImageResource(mImageResouce);
            }
        }

        public string TintColor
        {
            get
            {
                return mTintColor;
            }
            set
            {
                mTintColor = value;

                // The string must be in a format Color.ParseColor accepts, such as "#RRGGBB", or
                // the setter throws. A null or empty value removes any tint.
                if(!string.IsNullOrEmpty(mTintColor))
                {
                    var clr = Color.ParseColor(mTintColor);

                    SetColorFilter(clr);
                }
                else
                {
                    ClearColorFilter();
                }
            }
        }

        /// <summary>
        /// Reads the CustomImageView styleable attributes from the layout. Only the two
        /// constructors that receive attributes call this.
        /// </summary>
        private void Init(IAttributeSet attrs)
        {
            TypedArray attrArray = this.Context.ObtainStyledAttributes(attrs, Resource.Styleable.CustomImageView);
            mImage = attrArray.GetDrawable(Resource.Styleable.CustomImageView_image);
            if (mImage != null)
                this.SetImageDrawable(mImage);
        }
    }
}

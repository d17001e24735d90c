/*
 * Image view that can show a remote image by URL, a bitmap decoded from bytes, a drawable resource
 * id, and an optional color tint. A drawable read from the CustomImageView styleable attributes at
 * construction becomes the fallback shown when ImageUrl is cleared. URLs go to the Universal Image
 * Loader singleton with memory and disk caching and Rgb565 bitmaps, while byte arrays are decoded
 * on the calling thread after the previously decoded bitmap is recycled.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

using Com.Nostra13.Universalimageloader.Core;

namespace velvivex.droid.Controls
{
    public class CustomImageView : ImageView
    {
        /// <summary>
        /// Drawable from the layout attribute at index 0 of the CustomImageView styleable; shown at
        /// construction and again whenever ImageUrl is set to null or empty.
        /// </summary>
        Drawable mImage;
        string mImageUrl;
        byte[] mImageByteArray;
        /// <summary>
        /// Last bitmap decoded from ImageByteArray, recycled before the next decode replaces it.
        /// </summary>
        Bitmap oldBitmap;
        int mImageResouce;
        string mTintColor;

        public CustomImageView(Context context, IAttributeSet attrs) : base(context, attrs)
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
                    // The same URL again is ignored, so no new load is started.
                    if (mImageUrl == value)
                        return;

                    mImageUrl = value;
                    var imageLoader1 = ImageLoader.Instance; // Get singleton instance

                    // Unlike CircleImageView, no empty-URI or failure image is configured and the
                    // view isn't reset before loading.
                    DisplayImageOptions options = new DisplayImageOptions.Builder()
                        .BitmapConfig(Bitmap.Config.Rgb565)
                        .CacheInMemory(true)
                        .CacheOnDisk(true)
                        .Build();

                    imageLoader1.DisplayImage(mImageUrl, this, options);
                }
                else
                {
                    mImageUrl = value;
                    if (mImage != null)
                        SetImageDrawable(mImage);
                    else
                        this.SetImageResource(Android.Resource.Color.Transparent);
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
                if (oldBitmap != null)
                {
                    oldBitmap.Recycle();
                    oldBitmap = null;
                }
                if (mImageByteArray == null)
                {
                    // Null clears the image to transparent once the previous bitmap has been
                    // recycled above.
                    SetImageResource(Android.Resource.Color.Transparent);
                }
                else
                {
                    try
                    {
                        if (ImageByteArray != null)
                        {
                            // The whole array is decoded; any exception while decoding or
                            // displaying also falls back to transparent.
                            Bitmap bmp = BitmapFactory.DecodeByteArray(ImageByteArray, 0, ImageByteArray.Length);
                            SetImageBitmap(bmp);
                            oldBitmap = bmp;
                        }
                        else
                            this.SetImageResource(Android.Resource.Color.Transparent);
                    }
                    catch (Exception)
                    {
                        this.SetImageResource(Android.Resource.Color.Transparent);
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
                // Zero is stored but leaves the current image in place.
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
                if (!string.IsNullOrEmpty(mTintColor))
                {
                    // ParseColor needs the full form with '#', such as "#FF0000" or "#80FF0000",
                    // unlike BindableView, which adds the '#' itself; SetColorFilter tints the
                    // image with SrcAtop, and null or empty removes the tint.
                    Android.Graphics.Color color = Android.Graphics.Color.ParseColor(mTintColor);
                    base.SetColorFilter(color);
                }
                else
                {
                    base.ClearColorFilter();
                }
            }
        }

        void Init(IAttributeSet attrs)
        {
            // Only the drawable at the styleable's first index is read from the attributes.
            var typedArray = Context.ObtainStyledAttributes(attrs, Resource.Styleable.CustomImageView);
            mImage = typedArray.GetDrawable(0);
            if (mImage != null)
                SetImageDrawable(mImage);
        }
    }
}

/*
 * A circular image view that can be fed either a remote URL or raw image bytes. URLs go through
 * the shared Universal Image Loader instance with memory and disk caching, and fall back to
 * DefaultImageResourceId when the URL is empty or the load fails. Byte arrays are decoded here
 * directly. The view keeps the last decoded bitmap so it can be recycled before the next one
 * replaces it. DefaultImageResourceId must be set before ImageUrl, because the loader options read
 * it when the URL is assigned.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Ixterio.DotNetMobile.Refractored.Controls;
using Com.Nostra13.Universalimageloader.Core;

namespace Velvivex.Android.Controls
{
    public class CircleImageView : Ixterio.DotNetMobile.Refractored.Controls.CircleImageView
    {
        /// <summary>
        /// Drawable resource shown for empty URLs and failed loads. Its value is copied into the
        /// loader options at the moment ImageUrl is set.
        /// </summary>
        public int DefaultImageResourceId;
        private string mImageUrl;
        private byte[] mImageByteArray;
        /// <summary>
        /// The bitmap this view decoded from ImageByteArray. It is kept so it can be recycled when
        /// a new array arrives; bitmaps coming from the URL path are never stored here.
        /// </summary>
        private Bitmap oldBitmap = null;

        public CircleImageView(Context context) : base(context)
        {
        }

        public CircleImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public CircleImageView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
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
                    // ResetViewBeforeLoading clears the previous image while the new one loads.
                    // Rgb565 stores two bytes per pixel instead of four, which halves bitmap
                    // memory but drops alpha.
                    var options = new DisplayImageOptions.Builder()
                                        .ResetViewBeforeLoading(true)
                                        .ShowImageForEmptyUri(DefaultImageResourceId)
                                        .ShowImageOnFail(DefaultImageResourceId)
                                        .BitmapConfig(Bitmap.Config.Rgb565)
                                        .CacheInMemory(true)
                                        .CacheOnDisk(true)
                                        .Build();
                    loader.DisplayImage(mImageUrl, this, options);
                }
                else
                {
                    // A null or empty URL stores the value and shows the default resource without
                    // touching the loader.
                    mImageUrl = value;
                    SetImageResource(DefaultImageResourceId);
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

                // The previous decoded bitmap is recycled first, even when the new value is null,
                // so at most one decoded bitmap is held at a time.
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
                        // A decode exception leaves the view transparent instead of propagating
                        // out of the setter.
                        SetImageResource(global::Android.Resource.Color.Transparent);
                    }
                }
            }
        }

    }
}

/*
 * Circular image view that shows either a remote image by URL or an image decoded from bytes. URLs
 * go to the Universal Image Loader singleton, which loads asynchronously, caches in memory and on
 * disk, and falls back to DefaultImageResourceId for an empty URI or a failed load. Byte arrays
 * are decoded on the calling thread, and the bitmap from the previous decode is recycled before
 * the next one is shown.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

using Refractored.Controls;
using Com.Nostra13.Universalimageloader.Core;

namespace velvivex.droid.Controls
{
    public class CircleImageView : Refractored.Controls.CircleImageView
    {
        /// <summary>
        /// Drawable resource shown for empty URLs and failed loads; set it before assigning
        /// ImageUrl, since the loader options read it at that moment.
        /// </summary>
        public int DefaultImageResourceId;
        string mImageUrl;
        byte[] mImageByteArray;
        /// <summary>
        /// Bitmap last decoded from ImageByteArray, kept so it can be recycled on the next
        /// assignment.
        /// </summary>
        Bitmap oldBitmap;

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
                    // Assigning the same URL again returns early, so no new load is started.
                    if (mImageUrl == value)
                        return;

                    mImageUrl = value;
                    var imageLoader1 = ImageLoader.Instance; // Get singleton instance
                    // Rgb565 uses two bytes per pixel instead of four and drops alpha;
                    // ResetViewBeforeLoading clears the view before the new image arrives.
                    DisplayImageOptions options = new DisplayImageOptions.Builder()
                        .ResetViewBeforeLoading(true)
                        .ShowImageForEmptyUri(DefaultImageResourceId) // resource or drawable
                        .ShowImageOnFail(DefaultImageResourceId) // resource or drawable
                        .BitmapConfig(Bitmap.Config.Rgb565)
                        .CacheInMemory(true)
                        .CacheOnDisk(true)
                        .Build();

                    imageLoader1.DisplayImage(mImageUrl, this, options);
                }
                else
                {
                    // A null or empty URL shows the default resource at once, without going
                    // through the loader.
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
                if (oldBitmap != null)
                {
                    oldBitmap.Recycle();
                    oldBitmap = null;
                }
                if (mImageByteArray == null)
                {
                    SetImageResource(Android.Resource.Color.Transparent);
                }
                else
                {
                    try
                    {
                        if (ImageByteArray != null)
                        {
                            Bitmap bmp = BitmapFactory.DecodeByteArray(ImageByteArray, 0, ImageByteArray.Length);
                            SetImageBitmap(bmp);
                            oldBitmap = bmp;
                        }
                        else
                            SetImageResource(Android.Resource.Color.Transparent);
                    }
                    catch (Exception)
                    {
                        SetImageResource(Android.Resource.Color.Transparent);
                    }
                }
            }
        }
    }
}

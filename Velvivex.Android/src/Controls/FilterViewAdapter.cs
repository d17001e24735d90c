/*
 * Lists the photo editor's filters as thumbnail rows and tells a listener which PhotoFilter was
 * tapped. SetupFilters fills a fixed list of 24 pairs, each linking an asset image path to a
 * PhotoFilter value. OnBindViewHolder decodes that asset and labels the row from the filter's
 * name. Each ViewHolder shares the same list reference and, on click, looks up the entry at its
 * LayoutPosition and passes the filter to IFilterListener.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using JA.Dralazo.Photoeditor;
using Java.IO;

namespace Velvivex.Android.Controls
{
    public class FilterViewAdapter : RecyclerView.Adapter
    {
        public interface IFilterListener
        {
            void OnFilterSelected(PhotoFilter photoFilter);
        }

        private IFilterListener mFilterListener;
        /// <summary>
        /// Item1 is the asset path of the thumbnail and Item2 the filter it represents. The list
        /// index is the row position.
        /// </summary>
        List<Tuple<string, PhotoFilter>> mPairList = new List<Tuple<string, PhotoFilter>>();

        public FilterViewAdapter(IFilterListener filterListener)
        {
            mFilterListener = filterListener;
            SetupFilters();
        }

        public override int ItemCount => mPairList.Count;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            ViewHolder myHolder = (ViewHolder)holder;
            Tuple<string, PhotoFilter> pair = mPairList[position];

            // The thumbnail is decoded from assets on every bind, with no caching between binds.
            Bitmap bmp = GetBitmapFromAssett(holder.ItemView.Context, pair.Item1);

            // If decoding returned null, the ImageView keeps whatever bitmap it held before.
            if (bmp != null)
            {
                myHolder.ImageFilterView.SetImageBitmap(bmp);
            }

            // Name() returns the filter constant's name, and underscores become spaces for
            // display, so a name like A_B is shown as "A B".
            var filterLabel = pair.Item2.Name();
            filterLabel = filterLabel.Replace("_", " ");
            myHolder.TxtFilterName.Text = filterLabel;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.FromContext(parent.Context).Inflate(Resource.Layout.row_filter_view, parent, false);
            return new ViewHolder(itemView, mFilterListener, mPairList);
        }

        /// <summary>
        /// Opens the asset by its relative path and decodes it. An IOException from opening or
        /// reading is printed to the log and null is returned.
        /// </summary>
        public Bitmap GetBitmapFromAssett(Context context, string strName)
        {
            try
            {
                return BitmapFactory.DecodeStream(context.Assets.Open(strName));
            }
            catch (IOException exception)
            {
                exception.PrintStackTrace();
            }

            return null;
        }

        /// <summary>
        /// Called once from the constructor. The order of these calls fixes the row order shown to
        /// the user.
        /// </summary>
        private void SetupFilters()
        {
            mPairList.Add(new
                Tuple<string, PhotoFilter>("filters/original.jpg", PhotoFilter.None));
            mPairList.Add(new
                Tuple<string, PhotoFilter>("filters/auto_fix.png", PhotoFilter.AutoFix));
            mPairList.Add(new
                Tuple<string, PhotoFilter>("filters/brightness.png", PhotoFilter.Brightness));
            mPairList.Add(new
                Tuple<string, PhotoFilter>("filters/contrast.png", PhotoFilter.Contrast));
            mPairList.Add(new
                Tuple<string, PhotoFilter>("filters/documentary.png", PhotoFilter.Documentary));
            mPairList.Add(new
                Tuple<string, PhotoFilter>("filters/dual_tone.png", PhotoFilter.DueTone));
            mPairList.Add(new
                Tuple<string, PhotoFilter>("filters/fill_light.png", PhotoFilter.FillLight));
            mPairList.Add(new
                Tuple<string, PhotoFilter>("filters/fish_eye.png", PhotoFilter.FishEye));
            mPairList.Add(new
                Tuple<string, PhotoFilter>("filters/grain.png", PhotoFilter.Grain));
            mPairList.Add(new
                Tuple<string, PhotoFilter>("filters/gray_scale.png", PhotoFilter.GrayScale));
            mPairList.Add(new
                Tuple<string, PhotoFilter>("filters/lomish.png", PhotoFilter.Lomish));
            mPairList.Add(new
                Tuple<string, PhotoFilter>("filters/negative.png", PhotoFilter.Negative));
            mPairList.Add(new
                Tuple<string, PhotoFilter>("filters/posterize.png", PhotoFilter.Posterize));
            mPairList.Add(new
                Tuple<string, PhotoFilter>("filters/saturate.png", PhotoFilter.Saturate));
            mPairList.Add(new
                Tuple<string, PhotoFilter>("filters/sepia.png", PhotoFilter.Sepia));
            mPairList.Add(new
                Tuple<string, PhotoFilter>("filters/sharpen.png", PhotoFilter.Sharpen));
            mPairList.Add(new
                Tuple<string, PhotoFilter>("filters/temprature.png", PhotoFilter.Temperature));
            mPairList.Add(new
                Tuple<string, PhotoFilter>("filters/tint.png", PhotoFilter.Tint));
            mPairList.Add(new
                Tuple<string, PhotoFilter>("filters/vignette.png", PhotoFilter.Vignette));
            mPairList.Add(new
                Tuple<string, PhotoFilter>("filters/cross_process.png", PhotoFilter.CrossProcess));
            mPairList.Add(new
                Tuple<string, PhotoFilter>("filters/b_n_w.png", PhotoFilter.BlackWhite));
            mPairList.Add(new
                Tuple<string, PhotoFilter>("filters/flip_horizental.png", PhotoFilter.FlipHorizontal));
            mPairList.Add(new
                Tuple<string, PhotoFilter>("filters/flip_vertical.png", PhotoFilter.FlipVertical));
            mPairList.Add(new
                Tuple<string, PhotoFilter>("filters/rotate.png", PhotoFilter.Rotate));
        }

        public class ViewHolder : RecyclerView.ViewHolder
        {
            IFilterListener mFilterListener;

            public ImageView ImageFilterView { get; set; }
            public TextView TxtFilterName { get; set; }

            List<Tuple<string, PhotoFilter>> mPairList = new List<Tuple<string, PhotoFilter>>();

            public ViewHolder(View itemView, IFilterListener filterListener, List<Tuple<string, PhotoFilter>> pairList) : base(itemView)
            {
                mFilterListener = filterListener;
                mPairList = pairList;

                ImageFilterView = itemView.FindViewById<ImageView>(Resource.Id.imgFilterView);
                TxtFilterName = itemView.FindViewById<TextView>(Resource.Id.txtFilterName);

                // LayoutPosition is read when the tap happens, so the filter reported matches the
                // row currently shown in this holder.
                itemView.Click += delegate {
                    if (mFilterListener != null)
                    {
                        mFilterListener.OnFilterSelected(mPairList[LayoutPosition].Item2);
                    }
                };

            }
        }

    }
}

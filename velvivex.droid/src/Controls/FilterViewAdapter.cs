/*
 * Lists photo filters in a RecyclerView: SetupFilters fills an ordered list of asset preview paths
 * paired with PhotoFilter values, OnBindViewHolder shows each preview image and a readable filter
 * name, and a tap on a row reports that row's filter to the IFilterListener. The adapter and every
 * ViewHolder share the same list instance, so a row's layout position indexes both the displayed
 * data and the filter sent to the listener.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using JA.Dralazo.Photoeditor;
using Java.Lang;

namespace velvivex.droid.Controls
{
    public class FilterViewAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Receiver of filter taps; passed on to every ViewHolder, and may be null, in which case
        /// taps are ignored.
        /// </summary>
        IFilterListener mFilterListener;

        /// <summary>
        /// Filled once by SetupFilters in the constructor; list order is display order.
        /// </summary>
        List<Tuple<string, PhotoFilter>> mPairList = new List<Tuple <string, PhotoFilter>>();

        public FilterViewAdapter(IFilterListener filterListener)
        {
            mFilterListener = filterListener;
            SetupFilters();
        }

        public override int ItemCount
        {
            get
            {
                return mPairList.Count;
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            ViewHolder myHolder = (ViewHolder)holder;
            var pair = mPairList[position];
            // Decoded from assets on every bind; when decoding fails the image view is left
            // unchanged.
            var bitmap = GetBitmapFromAssett(holder.ItemView.Context, pair.Item1);
            if (bitmap != null)
            {
                myHolder.ImageFilterView.SetImageBitmap(bitmap);
            }

            // Name() gives the filter constant's name; underscores become spaces, e.g. A_B shows
            // as A B.
            string name = pair.Item2.Name();
            name = name.Replace("_", " ");
            myHolder.TxtFilterName.Text = name;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Each holder gets the listener and the shared list itself, not a copy, so click
            // lookups see the same entries the adapter binds.
            return new ViewHolder(LayoutInflater.FromContext(parent.Context).Inflate(Resource.Layout.row_filter_view, parent, false), mFilterListener, mPairList);
        }

        /// <summary>
        /// Opens the named file under the app's assets folder; an IOException is printed and turned
        /// into a null result, other exceptions propagate, and undecodable data also yields null
        /// from BitmapFactory.
        /// </summary>
        public Bitmap GetBitmapFromAssett(Context context, string strName)
        {
            try
            {
                return BitmapFactory.DecodeStream(context.Assets.Open(strName));
            }
            catch (Java.IO.IOException e)
            {
                e.PrintStackTrace();
                return null;
            }
        }

        /// <summary>
        /// Each path must exist in the app assets; entry index equals row position, so position 0
        /// is the unfiltered original.
        /// </summary>
        void SetupFilters()
        {
            mPairList.Add(new Tuple<string, PhotoFilter>("filters/original.jpg", PhotoFilter.None));
            mPairList.Add(new Tuple<string, PhotoFilter>("filters/auto_fix.png", PhotoFilter.AutoFix));
            mPairList.Add(new Tuple<string, PhotoFilter>("filters/brightness.png", PhotoFilter.Brightness));
            mPairList.Add(new Tuple<string, PhotoFilter>("filters/contrast.png", PhotoFilter.Contrast));
            mPairList.Add(new Tuple<string, PhotoFilter>("filters/documentary.png", PhotoFilter.Documentary));
            mPairList.Add(new Tuple<string, PhotoFilter>("filters/dual_tone.png", PhotoFilter.DueTone));
            mPairList.Add(new Tuple<string, PhotoFilter>("filters/fill_light.png", PhotoFilter.FillLight));
            mPairList.Add(new Tuple<string, PhotoFilter>("filters/fish_eye.png", PhotoFilter.FishEye));
            mPairList.Add(new Tuple<string, PhotoFilter>("filters/grain.png", PhotoFilter.Grain));
            mPairList.Add(new Tuple<string, PhotoFilter>("filters/gray_scale.png", PhotoFilter.GrayScale));
            mPairList.Add(new Tuple<string, PhotoFilter>("filters/lomish.png", PhotoFilter.Lomish));
            mPairList.Add(new Tuple<string, PhotoFilter>("filters/negative.png", PhotoFilter.Negative));
            mPairList.Add(new Tuple<string, PhotoFilter>("filters/posterize.png", PhotoFilter.Posterize));
            mPairList.Add(new Tuple<string, PhotoFilter>("filters/saturate.png", PhotoFilter.Saturate));
            mPairList.Add(new Tuple<string, PhotoFilter>("filters/sepia.png", PhotoFilter.Sepia));
            mPairList.Add(new Tuple<string, PhotoFilter>("filters/sharpen.png", PhotoFilter.Sharpen));
            mPairList.Add(new Tuple<string, PhotoFilter>("filters/temprature.png", PhotoFilter.Temperature));
            mPairList.Add(new Tuple<string, PhotoFilter>("filters/tint.png", PhotoFilter.Tint));
            mPairList.Add(new Tuple<string, PhotoFilter>("filters/vignette.png", PhotoFilter.Vignette));
            mPairList.Add(new Tuple<string, PhotoFilter>("filters/cross_process.png", PhotoFilter.CrossProcess));
            mPairList.Add(new Tuple<string, PhotoFilter>("filters/b_n_w.png", PhotoFilter.BlackWhite));
            mPairList.Add(new Tuple<string, PhotoFilter>("filters/flip_horizental.png", PhotoFilter.FlipHorizontal));
            mPairList.Add(new Tuple<string, PhotoFilter>("filters/flip_vertical.png", PhotoFilter.FlipVertical));
            mPairList.Add(new Tuple<string, PhotoFilter>("filters/rotate.png", PhotoFilter.Rotate));
        }

        public class ViewHolder : RecyclerView.ViewHolder
        {
            IFilterListener mFilterListener;
            public ImageView ImageFilterView { get; set; }
            public TextView TxtFilterName { get; set; }

            /// <summary>
            /// The initial empty list is replaced in the constructor by the adapter's list.
            /// </summary>
            List<Tuple<string, PhotoFilter>> mPairList = new List<Tuple<string, PhotoFilter>>();

            public ViewHolder(View itemView, IFilterListener filterListener, List<Tuple<string, PhotoFilter>> pairList)
                : base(itemView)
            {
                mFilterListener = filterListener;
                mPairList = pairList;
                ImageFilterView = itemView.FindViewById<ImageView>(Resource.Id.image_filter_view);
                TxtFilterName = itemView.FindViewById<TextView>(Resource.Id.txt_filter_name);
                // LayoutPosition is read at click time, so the filter matches the row currently
                // shown in this holder even after recycling.
                itemView.Click += (sender, e) =>
                {
                    if (mFilterListener != null)
                        mFilterListener.OnFilterSelected(mPairList[LayoutPosition].Item2);
                };
            }
        }

        /// <summary>
        /// Callback for filter selection; receives the PhotoFilter of the tapped row.
        /// </summary>
        public interface IFilterListener
        {
            void OnFilterSelected(PhotoFilter photoFilter);
        }
    }
}

/*
 * A RecyclerView adapter that shows one swatch per ARGB int in a list and reports the tapped color
 * to an IOnColorPickerClickListener. OnCreateViewHolder inflates view_color_item and gives each
 * ViewHolder the color list and the listener current at that moment. OnBindViewHolder paints the
 * swatch by position, and the holder's click handler reads the color at its current adapter
 * position. The shorter constructor uses the twelve colors from getDefaultColors.
 */
using System.Collections.Generic;

using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Velvivex.Android;

using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;

namespace Velvivex.Android.Views.Fragments
{
    public class ColorPickerAdapter : RecyclerView.Adapter
    {
        private Context context;
        private LayoutInflater inflater;
        /// <summary>
        /// The same list object is passed to every ViewHolder, so the adapter and the holders index
        /// the same list; ItemCount is its Count.
        /// </summary>
        private List<int> colorPickerColors;
        // listener member variable
        public IOnColorPickerClickListener OnColorPickerClick { get; set; }

        public ColorPickerAdapter(Context context, List<int> colorPickerColors, IOnColorPickerClickListener onColorPickerClickListener)
        {
            this.context = context;
            this.inflater = LayoutInflater.FromContext(context);
            this.colorPickerColors = colorPickerColors;
            OnColorPickerClick = onColorPickerClickListener;
        }

        /// <summary>
        /// Resolves the default palette from resources with this context before delegating to the
        /// main constructor.
        /// </summary>
        public ColorPickerAdapter(Context context, IOnColorPickerClickListener onColorPickerClickListener)
            : this(context, getDefaultColors(context), onColorPickerClickListener) { }

        public override int ItemCount => colorPickerColors.Count;

        /// <summary>
        /// Each bind only sets the swatch background from the list at that position. Click handling
        /// is attached once, in the holder's constructor.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            ((ViewHolder)holder).ColorPickerView.SetBackgroundColor(new Color(colorPickerColors[position]));
        }

        /// <summary>
        /// The listener is captured here, so assigning OnColorPickerClick later only affects
        /// holders created afterwards.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var v = inflater.Inflate(Resource.Layout.view_color_item, parent, false);
            return new ViewHolder(v, colorPickerColors, OnColorPickerClick);
        }

        // for default color picker dialog circles colors
        public static List<int> getDefaultColors(Context context)
        {
            // below listed colors (12 codes)
            return new List<int>
            {
                ContextCompat.GetColor(context, Resource.Color.blue_color_picker),
                ContextCompat.GetColor(context, Resource.Color.brown_color_picker),
                ContextCompat.GetColor(context, Resource.Color.green_color_picker),
                ContextCompat.GetColor(context, Resource.Color.orange_color_picker),
                ContextCompat.GetColor(context, Resource.Color.red_color_picker),
                ContextCompat.GetColor(context, Resource.Color.black),
                ContextCompat.GetColor(context, Resource.Color.red_orange_color_picker),
                ContextCompat.GetColor(context, Resource.Color.sky_blue_color_picker),
                ContextCompat.GetColor(context, Resource.Color.violet_color_picker),
                ContextCompat.GetColor(context, Resource.Color.white),
                ContextCompat.GetColor(context, Resource.Color.yellow_color_picker),
                ContextCompat.GetColor(context, Resource.Color.yellow_green_color_picker),
            };
        }
        public class ViewHolder : RecyclerView.ViewHolder
        {
            private IOnColorPickerClickListener mOnColorPickerClickListener;
            private List<int> mColorPickerColors;

            public View ColorPickerView { get; set; }
            public ViewHolder(View itemView, List<int> colorPickerColors, IOnColorPickerClickListener onColorPickerClickListener) : base(itemView)
            {
                ColorPickerView = itemView.FindViewById(Resource.Id.v_color_picker);
                mOnColorPickerClickListener = onColorPickerClickListener;
                mColorPickerColors = colorPickerColors;

                // The position is read at click time through AdapterPosition rather than stored
                // when the holder is created, because a recycled holder is rebound to other
                // positions.
                itemView.Click += (sender, e) =>
                {
                    // If there is no listener, the tap is ignored.
                    if (mOnColorPickerClickListener != null)
                    {
                        mOnColorPickerClickListener.OnColorPickerClickListener(mColorPickerColors[base.AdapterPosition]);
                    }
                };
            }
        }

        // interface - click events on colors
        public interface IOnColorPickerClickListener
        {
            /// <summary>
            /// Receives the tapped color as the same int that is stored in the list.
            /// </summary>
            void OnColorPickerClickListener(int colorCode);
        }
    }
}

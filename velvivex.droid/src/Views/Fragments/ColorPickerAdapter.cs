/*
 * Feeds a horizontal color swatch list. Each item's background is one color from an int list, and
 * a tap reports that color to a listener. The adapter and its view holders share the same list
 * reference, so a holder looks up the tapped color by its current adapter position. With no list
 * given, a fixed palette of twelve resource colors is loaded from the context.
 */
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using System.Collections.Generic;
using Android.Support.V4.Content;
using Android.Graphics;

namespace velvivex.droid.Views.Fragments
{
    public class ColorPickerAdapter : RecyclerView.Adapter
    {
        Context context;
        LayoutInflater inflater;
        /// <summary>
        /// Packed color ints as returned by ContextCompat.GetColor; every view holder shares this
        /// list.
        /// </summary>
        List<int> colorPickerColors;

        /// <summary>
        /// Copied into each holder when the holder is created, so replacing it later does not reach
        /// holders that already exist.
        /// </summary>
        public IOnColorPickerClickListener OnColorPickerClick { get; set; }


        public ColorPickerAdapter(Context context, List<int> colorPickerColors, IOnColorPickerClickListener onColorPickerClickListener)
        {
            this.context = context;
            this.inflater = LayoutInflater.FromContext(context);
            this.colorPickerColors = colorPickerColors;
            OnColorPickerClick = onColorPickerClickListener;
        }

        /// <summary>
        /// Convenience constructor that uses the twelve default palette colors from
        /// getDefaultColors.
        /// </summary>
        public ColorPickerAdapter(Context context, IOnColorPickerClickListener onColorPickerClickListener) : this(context, getDefaultColors(context), onColorPickerClickListener)
        {

        }

        public override int ItemCount
        {
            // One item per color; an empty list shows no swatches.
            get { return colorPickerColors.Count; }
        }

        /// <summary>
        /// Holders are reused, so the color is set on every bind from the position. For example,
        /// position 2 of the default palette gets the green resource color.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            ((ViewHolder)holder).ColorPickerView.SetBackgroundColor(new Color(colorPickerColors[position]));
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Inflated against parent for layout parameters but not attached, since RecyclerView
            // attaches item views itself.
            return new ViewHolder(inflater.Inflate(Resource.Layout.color_picker_item_list, parent, false), colorPickerColors, OnColorPickerClick);
        }


        /// <summary>
        /// Receives the packed color int of the tapped swatch.
        /// </summary>
        public interface IOnColorPickerClickListener
        {
            void OnColorPickerClickListener(int colorCode);
        }

        public class ViewHolder : RecyclerView.ViewHolder
        {
            IOnColorPickerClickListener mOnColorPickerClickListener;
            List<int> mColorPickerColors;
            public View ColorPickerView { get; set; }

            public ViewHolder(View itemView, List<int> colorPickerColors, IOnColorPickerClickListener onColorPickerClickListener) : base(itemView)
            {
                ColorPickerView = itemView.FindViewById(Resource.Id.color_picker_view);
                mOnColorPickerClickListener = onColorPickerClickListener;
                mColorPickerColors = colorPickerColors;
                // The handler is attached once per holder. Because holders are recycled, it reads
                // AdapterPosition at tap time to find the color currently bound.
                itemView.Click += (sender, e) =>
                {
                    // Taps do nothing when no listener was given.
                    if (mOnColorPickerClickListener != null)
                    {
                        mOnColorPickerClickListener.OnColorPickerClickListener(mColorPickerColors[base.AdapterPosition]);
                    }
                };
            }
        }

        /// <summary>
        /// Resolves each palette color against the context's resources; the list order is the order
        /// shown on screen.
        /// </summary>
        public static List<int> getDefaultColors(Context context)
        {
            var colorPickerColors = new List<int>();
            colorPickerColors.Add(ContextCompat.GetColor(context, Resource.Color.blue_color_picker));
            colorPickerColors.Add(ContextCompat.GetColor(context, Resource.Color.brown_color_picker));
            colorPickerColors.Add(ContextCompat.GetColor(context, Resource.Color.green_color_picker));
            colorPickerColors.Add(ContextCompat.GetColor(context, Resource.Color.orange_color_picker));
            colorPickerColors.Add(ContextCompat.GetColor(context, Resource.Color.red_color_picker));
            colorPickerColors.Add(ContextCompat.GetColor(context, Resource.Color.black));
            colorPickerColors.Add(ContextCompat.GetColor(context, Resource.Color.red_orange_color_picker));
            colorPickerColors.Add(ContextCompat.GetColor(context, Resource.Color.sky_blue_color_picker));
            colorPickerColors.Add(ContextCompat.GetColor(context, Resource.Color.violet_color_picker));
            colorPickerColors.Add(ContextCompat.GetColor(context, Resource.Color.white));
            colorPickerColors.Add(ContextCompat.GetColor(context, Resource.Color.yellow_color_picker));
            colorPickerColors.Add(ContextCompat.GetColor(context, Resource.Color.yellow_green_color_picker));
            return colorPickerColors;
        }
    }
}

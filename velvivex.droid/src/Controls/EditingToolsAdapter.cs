/*
 * Feeds a RecyclerView a fixed list of brush, text and eraser tools, each drawn as a label plus
 * icon, and reports taps as a ToolType. The constructor builds the list and hands the same list
 * and listener to every ViewHolder it creates. The holder's click handler looks up the tool at its
 * current position and forwards its type to the listener. ToolType also defines FILTER and EMOJI,
 * which this list does not include.
 */
using System.Collections.Generic;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using static Android.Views.View;

namespace velvivex.droid.Controls
{
    public class EditingToolsAdapter : RecyclerView.Adapter
    {
        private IOnItemSelected mOnItemSelected;
        /// <summary>
        /// The row count comes from the tool list, which holds the three entries added in the
        /// constructor.
        /// </summary>
        public override int ItemCount
        {
            get
            {
                return mToolList.Count;
            }
        }

        private List<ToolModel> mToolList = new List<ToolModel>();

        /// <summary>
        /// A null listener is allowed, and holders then ignore clicks. The order of adding sets the
        /// row positions: 0 is brush, 1 is text, 2 is eraser.
        /// </summary>
        public EditingToolsAdapter(IOnItemSelected onItemSelected)
        {
            mOnItemSelected = onItemSelected;
            mToolList.Add(new ToolModel("Brush", Resource.Drawable.svg_drawing_icon, ToolType.BRUSH));
            mToolList.Add(new ToolModel("Text", Resource.Drawable.ic_text_normal, ToolType.TEXT));
            mToolList.Add(new ToolModel("Eraser", Resource.Drawable.svg_eraser_icon, ToolType.ERASER));
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // The cast holds because OnCreateViewHolder returns only this nested ViewHolder.
            ViewHolder myHolder = (ViewHolder)holder;
            ToolModel toolModel = mToolList[position];
            myHolder.TxtTool.Text = toolModel.ToolName;
            myHolder.ImgToolIcon.SetImageResource(toolModel.ToolIcon);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Passing false for attachToRoot leaves attaching the row to the RecyclerView. Holders
            // get the adapter's own list reference, so clicks read the same entries that were
            // bound.
            return new ViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.adapter_editing_tools,
                             parent, false), mOnItemSelected, mToolList);
        }

        public class ViewHolder : RecyclerView.ViewHolder
        {
            private IOnItemSelected mOnItemSelected;
            public ImageView ImgToolIcon
            {
                get;
                set;
            }

            public TextView TxtTool
            {
                get;
                set;
            }

            private List<ToolModel> mToolList = new List<ToolModel>();

            public ViewHolder(View itemView, IOnItemSelected onItemSelected, List<ToolModel> toolList) : base(itemView)
            {
                ImgToolIcon = itemView.FindViewById<ImageView>(Resource.Id.imgToolIcon);
                TxtTool = itemView.FindViewById<TextView>(Resource.Id.txtTool);
                mToolList = toolList;
                mOnItemSelected = onItemSelected;
                // LayoutPosition is read when the click happens, not captured when the holder is
                // built, so a recycled holder reports the tool it now shows. For example, a tap on
                // the row at position 2 yields ERASER.
                this.ItemView.Click += (sender, e) =>
                {
                    if (mOnItemSelected != null)
                        mOnItemSelected.OnToolSelected(mToolList[LayoutPosition].ToolType);
                };
            }
        }

        /// <summary>
        /// The hosting screen implements this to learn which tool was tapped.
        /// </summary>
        public interface IOnItemSelected
        {
            void OnToolSelected(ToolType toolType);
        }
    }

    public enum ToolType
    {
        BRUSH,
        TEXT,
        ERASER,
        FILTER,
        EMOJI
    }

    /// <summary>
    /// Holds one row's label text, drawable resource id, and the type reported on click.
    /// </summary>
    public class ToolModel
    {
        public string ToolName
        {
            get; set;
        }

        public int ToolIcon
        {
            get; set;
        }

        public ToolType ToolType
        {
            get; set;
        }

        public ToolModel(string toolName, int toolIcon, ToolType toolType)
        {
            ToolName = toolName;
            ToolIcon = toolIcon;
            ToolType = toolType;
        }
    }
}

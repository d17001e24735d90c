/*
 * Feeds a RecyclerView with the photo editor's tool buttons and reports taps back to a listener.
 * The adapter builds a fixed list of three ToolModel entries, and each ViewHolder receives a
 * reference to that same list. A tap resolves the tool at the holder's LayoutPosition and passes
 * only its ToolType to IOnItemSelected.
 */
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace Velvivex.Android.Controls
{
    /// <summary>
    /// One tool row: its label, the drawable resource id for its icon, and the ToolType that is
    /// sent when it is tapped.
    /// </summary>
    public class ToolModel
    {
        public string ToolName { get; set; }
        public int ToolIcon { get; set; }
        public ToolType ToolType { get; set; }

        public ToolModel(string toolName, int toolIcon, ToolType toolType)
        {
            ToolName = toolName;
            ToolIcon = toolIcon;
            ToolType = toolType;
        }
    }

    public class EditingToolsAdapter : RecyclerView.Adapter
    {
        public interface IOnItemSelected
        {
            void OnToolSelected(ToolType toolType);
        }

        private IOnItemSelected mOnItemSelected;

        /// <summary>
        /// Filled once in the constructor. Row order is the order of the Add calls: Brush, Text,
        /// Eraser.
        /// </summary>
        List<ToolModel> mToolList = new List<ToolModel>();

        public EditingToolsAdapter(IOnItemSelected onItemSelected)
        {
            mOnItemSelected = onItemSelected;
            mToolList.Add(new ToolModel("Brush", Resource.Drawable.icons8_photo_editor_64x64_paint, ToolType.BRUSH));
            mToolList.Add(new ToolModel("Text",  Resource.Drawable.icons8_photo_editor_64x64_text, ToolType.TEXT));
            mToolList.Add(new ToolModel("Eraser", Resource.Drawable.icons8_photo_editor_64x64_eraser, ToolType.ERASER));
         }

        public override int ItemCount => mToolList.Count;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            ViewHolder myHolder = (ViewHolder)holder;

            var item = mToolList[position];

            myHolder.TxtTool.Text = item.ToolName;
            myHolder.ImgToolIcon.SetImageResource(item.ToolIcon);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.FromContext(parent.Context).Inflate(Resource.Layout.row_editing_tools, parent, false);
            // The holder receives the listener and the list at creation, so its click handler
            // needs no reference back to the adapter.
            return new ViewHolder(itemView, mOnItemSelected, mToolList);
        }

        public class ViewHolder : RecyclerView.ViewHolder
        {
            public ImageView ImgToolIcon { get; set; }
            public TextView TxtTool { get; set; }

            List<ToolModel> mToolList = new List<ToolModel>();

            IOnItemSelected mOnItemSelected;


            public ViewHolder(View itemView, IOnItemSelected onItemSelected,List<ToolModel> toolList): base(itemView)
            {
                ImgToolIcon = itemView.FindViewById<ImageView>(Resource.Id.imgToolIcon);
                TxtTool = itemView.FindViewById<TextView>(Resource.Id.txtTool);
                mToolList = toolList;

                mOnItemSelected = onItemSelected;

                // The handler is attached once per holder and reads LayoutPosition at click time,
                // so it stays correct after the holder is rebound to another row.
                ItemView.Click += delegate {
                    if(mOnItemSelected != null)
                    {
                        mOnItemSelected.OnToolSelected(mToolList[LayoutPosition].ToolType);
                    }
                };

            }

        }
    }
}

// Stand-in for AndroidX.RecyclerView.Widget (Xamarin.AndroidX.RecyclerView): every position's view holder is
// made and bound, its item view a child, again whenever the adapter reports a change.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.RecyclerView.Widget
{
    public class RecyclerView : ViewGroup
    {
        Adapter adapter;

        public RecyclerView(Context context) : base(context)
        {
        }

        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public RecyclerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        protected RecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public bool HasFixedSize { get; set; }
        public LayoutManager GetLayoutManager() => layout;
        LayoutManager layout;

        public void SetLayoutManager(LayoutManager layout) => this.layout = layout;

        public virtual void SetAdapter(Adapter adapter)
        {
            if (this.adapter != null)
                this.adapter.Changed -= Bind;
            this.adapter = adapter;
            if (adapter != null)
                adapter.Changed += Bind;
            Bind();
        }

        public Adapter GetAdapter() => adapter;

        public ViewHolder FindViewHolderForAdapterPosition(int position) =>
            position >= 0 && position < ChildCount ? (ViewHolder)GetChildAt(position).GetTag(HolderKey) : null;

        const int HolderKey = 0x7f0bffff;

        void Bind()
        {
            RemoveAllViews();
            if (adapter == null)
                return;
            for (int i = 0; i < adapter.ItemCount; i++)
            {
                var holder = adapter.OnCreateViewHolder(this, adapter.GetItemViewType(i));
                holder.position = i;
                adapter.OnBindViewHolder(holder, i);
                holder.ItemView.SetTag(HolderKey, holder);
                AddView(holder.ItemView);
            }
        }

        public abstract class Adapter : Java.Lang.Object
        {
            protected Adapter()
            {
            }

            protected Adapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            internal event Action Changed;

            public abstract int ItemCount { get; }
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            public virtual int GetItemViewType(int position) => 0;
            public void NotifyDataSetChanged() => Changed?.Invoke();
            public void NotifyItemChanged(int position) => Changed?.Invoke();
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            internal int position = -1;

            protected ViewHolder(View itemView)
            {
                ItemView = itemView;
            }

            public View ItemView { get; }
            public int LayoutPosition => position;
            public int AdapterPosition => position;
            public int BindingAdapterPosition => position;
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
        }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;

        public LinearLayoutManager(Context context) : this(context, Vertical, false)
        {
        }

        public LinearLayoutManager(Context context, int orientation, bool reverseLayout)
        {
            Orientation = orientation;
        }

        public int Orientation { get; }
    }
}

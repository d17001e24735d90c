// Stand-in for Android.Widget.AdapterView of .NET for Android: the rows its adapter makes are its children,
// made again when the adapter's data changes; the device taps a row through PerformItemClick.
using System;
using Android.Content;
using Android.Database;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public abstract class AdapterView : ViewGroup
    {
        public const int InvalidPosition = -1;
        IAdapter adapter;
        readonly Observer observer;

        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            observer = new Observer(this);
        }

        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            observer = new Observer(this);
        }

        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemLongClickEventArgs> ItemLongClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        public int Count => adapter?.Count ?? 0;

        protected IAdapter RawAdapter
        {
            get => adapter;
            set
            {
                adapter?.UnregisterDataSetObserver(observer);
                adapter = value;
                adapter?.RegisterDataSetObserver(observer);
                OnDataChanged();
            }
        }

        public bool PerformItemClick(View view, int position, long id)
        {
            if (ItemClick == null)
                return false;
            ItemClick(this, new ItemClickEventArgs(this, view, position, id));
            return true;
        }

        protected void OnItemSelected(int position) =>
            ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, GetChildAt(0), position, adapter?.GetItemId(position) ?? -1));

        // Every row as a child, in order.
        protected virtual void OnDataChanged()
        {
            // Android builds only the rows in view and reuses them; here no row is reused, because
            // convertView is always null. Android also refuses AddView on an AdapterView, which
            // this class allows.
            RemoveAllViews();
            for (int i = 0; i < Count; i++)
                AddView(adapter.GetView(i, null, this));
        }

        sealed class Observer : DataSetObserver
        {
            readonly AdapterView view;

            public Observer(AdapterView view)
            {
                this.view = view;
            }

            public override void OnChanged() => view.OnDataChanged();
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }

        public class ItemLongClickEventArgs : ItemClickEventArgs
        {
            public ItemLongClickEventArgs(bool handled, AdapterView parent, View view, int position, long id) : base(parent, view, position, id)
            {
                Handled = handled;
            }

            public bool Handled { get; set; }
        }

        public class ItemSelectedEventArgs : ItemClickEventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) : base(parent, view, position, id)
            {
            }
        }
    }
}

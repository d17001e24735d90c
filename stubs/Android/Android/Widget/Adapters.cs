// Stand-in for the adapters of Android.Widget in .NET for Android (IAdapter, BaseAdapter, ArrayAdapter,
// HeaderViewListAdapter): rows made by GetView; NotifyDataSetChanged tells the lists showing them.
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Database;
using Android.Runtime;
using Android.Views;

namespace Android.Widget
{
    public interface IAdapter : IJavaObject
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
        void RegisterDataSetObserver(DataSetObserver observer);
        void UnregisterDataSetObserver(DataSetObserver observer);
    }

    public interface IListAdapter : IAdapter
    {
    }

    public interface ISpinnerAdapter : IAdapter
    {
        View GetDropDownView(int position, View convertView, ViewGroup parent);
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        readonly List<DataSetObserver> observers = new List<DataSetObserver>();

        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent);

        public virtual void RegisterDataSetObserver(DataSetObserver observer) => observers.Add(observer);
        public virtual void UnregisterDataSetObserver(DataSetObserver observer) => observers.Remove(observer);

        public virtual void NotifyDataSetChanged()
        {
            // Android notifies observers last-registered first and throws on a duplicate register
            // or an unknown unregister. Here neither is checked, and observers are notified in
            // registration order.
            foreach (var o in observers.ToList())
                o.OnChanged();
        }
    }

    // Rows from `resource`, the item's text in its `textViewResourceId` view.
    public class ArrayAdapter<T> : BaseAdapter
    {
        readonly Context context;
        readonly int resource, textViewResourceId;
        readonly List<T> objects;

        public ArrayAdapter(Context context, int resource, int textViewResourceId, T[] objects)
        {
            this.context = context;
            this.resource = resource;
            this.textViewResourceId = textViewResourceId;
            this.objects = objects.ToList();
        }

        public override int Count => objects.Count;
        /// <summary>
        /// Android returns the item at position; this always gives null.
        /// </summary>
        public override Java.Lang.Object GetItem(int position) => null;
        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView ?? LayoutInflater.FromContext(context).Inflate(resource, parent, false);
            // On Android a row that is not a TextView gets this message and a missing text view
            // gets a lookup error. Here the first throws InvalidCastException and the second gets
            // this message.
            var text = (TextView)(textViewResourceId == 0 ? view : view.FindViewById(textViewResourceId))
                ?? throw new Java.Lang.Exception("ArrayAdapter requires the resource ID to be a TextView");
            text.Text = objects[position]?.ToString();
            return view;
        }
    }

    public class HeaderViewListAdapter : Java.Lang.Object, IListAdapter
    {
        readonly List<View> headers, footers;

        internal HeaderViewListAdapter(List<View> headers, List<View> footers, IListAdapter adapter)
        {
            this.headers = headers;
            this.footers = footers;
            WrappedAdapter = adapter;
        }

        public IListAdapter WrappedAdapter { get; }
        int Rows => WrappedAdapter?.Count ?? 0;
        public int Count => headers.Count + Rows + footers.Count;

        public Java.Lang.Object GetItem(int position) =>
            position >= headers.Count && position < headers.Count + Rows ? WrappedAdapter.GetItem(position - headers.Count) : null;

        public long GetItemId(int position) =>
            position >= headers.Count && position < headers.Count + Rows ? WrappedAdapter.GetItemId(position - headers.Count) : -1;

        public View GetView(int position, View convertView, ViewGroup parent) =>
            position < headers.Count ? headers[position]
            : position < headers.Count + Rows ? WrappedAdapter.GetView(position - headers.Count, convertView, parent)
            : footers[position - headers.Count - Rows];

        public void RegisterDataSetObserver(DataSetObserver observer) => WrappedAdapter?.RegisterDataSetObserver(observer);
        public void UnregisterDataSetObserver(DataSetObserver observer) => WrappedAdapter?.UnregisterDataSetObserver(observer);
    }
}

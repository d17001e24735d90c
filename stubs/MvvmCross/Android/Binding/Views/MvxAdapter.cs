// Stand-in for MvvmCross.Platforms.Android.Binding.Views (IMvxAdapter, MvxAdapter, MvxAttributeHelpers) of
// MvvmCross 9.0: rows for an ItemsSource, each inflated from the item template (local:MvxItemTemplate) with its
// item as the data context (a plain text row of the item when there is no template); a source that raises
// INotifyCollectionChanged renders its rows again on each change.
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using Android.Content;
using Android.Stubs;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.Extensions;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace MvvmCross.Platforms.Android.Binding.Views
{
    public interface IMvxAdapter : IListAdapter, ISpinnerAdapter
    {
        IEnumerable ItemsSource { get; set; }
        int ItemTemplateId { get; set; }
        object GetRawItem(int position);
        int GetPosition(object item);
        void NotifyDataSetChanged();
    }

    public class MvxAdapter : BaseAdapter, IMvxAdapter
    {
        private readonly List<MvxAndroidBindingContext> mRows = new List<MvxAndroidBindingContext>();
        private IEnumerable mItemsSource;
        private int mItemTemplateId;

        public MvxAdapter(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public IEnumerable ItemsSource
        {
            get => mItemsSource;
            set
            {
                if (ReferenceEquals(mItemsSource, value))
                    return;
                if (mItemsSource is INotifyCollectionChanged old)
                    old.CollectionChanged -= OnCollectionChanged;
                mItemsSource = value;
                if (value is INotifyCollectionChanged changing)
                    changing.CollectionChanged += OnCollectionChanged;
                NotifyDataSetChanged();
            }
        }

        public int ItemTemplateId
        {
            get => mItemTemplateId;
            set
            {
                mItemTemplateId = value;
                NotifyDataSetChanged();
            }
        }

        public override int Count => mItemsSource.Count();
        public object GetRawItem(int position) => mItemsSource.ElementAt(position);
        public int GetPosition(object item) => mItemsSource.GetPosition(item);
        public override Java.Lang.Object GetItem(int position) => new MvxJavaContainer(GetRawItem(position));
        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent)
            => GetBindableView(GetRawItem(position), parent, ItemTemplateId);

        protected virtual View GetBindableView(object item, ViewGroup parent, int templateId)
        {
            if (templateId == 0)
                return new TextView(Context) { Text = item?.ToString() };
            var row = new MvxAndroidBindingContext(Context, this, item);
            mRows.Add(row);
            return row.BindingInflate(templateId, parent, false);
        }

        // The rows shown so far are let go; the lists showing this adapter make them again.
        public override void NotifyDataSetChanged()
        {
            foreach (var row in mRows)
                row.ClearAllBindings();
            mRows.Clear();
            base.NotifyDataSetChanged();
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (DeviceHost.Loop.IsUiThread)
                NotifyDataSetChanged();
            else
                DeviceHost.Loop.Post(NotifyDataSetChanged);
        }
    }

    /// <summary>A plain object handed to Android where it wants a Java object (GetItem).</summary>
    public class MvxJavaContainer : Java.Lang.Object
    {
        public MvxJavaContainer(object @object)
        {
            Object = @object;
        }

        public object Object { get; }
    }

    public static class MvxAttributeHelpers
    {
        public static int ReadListItemTemplateId(Context context, IAttributeSet attrs)
            => attrs?.GetAttributeResourceValue(null, "MvxItemTemplate", 0) ?? 0;
    }
}

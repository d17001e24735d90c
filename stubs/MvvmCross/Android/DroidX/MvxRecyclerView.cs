// Stand-in for MvvmCross.DroidX.RecyclerView (MvxRecyclerView, MvxRecyclerAdapter) of MvvmCross 9.0: a recycler
// view over ItemsSource, each row inflated from the item template (local:MvxItemTemplate) with its item as data
// context, again on each change of an INotifyCollectionChanged source; a row tap runs ItemClick with the item.
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Input;
using Android.Content;
using Android.Stubs;
using Android.Util;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using MvvmCross.Binding.Attributes;
using MvvmCross.Binding.Extensions;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using RecyclerViewBase = AndroidX.RecyclerView.Widget.RecyclerView;

namespace MvvmCross.DroidX.RecyclerView
{
    public class MvxRecyclerView : RecyclerViewBase
    {
        public MvxRecyclerView(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public MvxRecyclerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            SetLayoutManager(new LinearLayoutManager(context));
            SetAdapter(new MvxRecyclerAdapter(context) { ItemTemplateId = MvxAttributeHelpers.ReadListItemTemplateId(context, attrs) });
        }

        public MvxRecyclerAdapter Adapter => (MvxRecyclerAdapter)GetAdapter();

        [MvxSetToNullAfterBinding]
        public IEnumerable ItemsSource
        {
            get => Adapter.ItemsSource;
            set => Adapter.ItemsSource = value;
        }

        public int ItemTemplateId
        {
            get => Adapter.ItemTemplateId;
            set => Adapter.ItemTemplateId = value;
        }

        public ICommand ItemClick
        {
            get => Adapter.ItemClick;
            set => Adapter.ItemClick = value;
        }

    }

    public class MvxRecyclerAdapter : RecyclerViewBase.Adapter
    {
        private readonly Context mContext;
        private IEnumerable mItemsSource;
        private int mItemTemplateId;

        public MvxRecyclerAdapter(Context context)
        {
            mContext = context;
        }

        private readonly List<MvxAndroidBindingContext> mRows = new List<MvxAndroidBindingContext>();

        public ICommand ItemClick { get; set; }

        public IEnumerable ItemsSource
        {
            get => mItemsSource;
            set
            {
                if (mItemsSource is INotifyCollectionChanged old)
                    old.CollectionChanged -= OnCollectionChanged;
                mItemsSource = value;
                if (value is INotifyCollectionChanged changing)
                    changing.CollectionChanged += OnCollectionChanged;
                Refresh();
            }
        }

        public int ItemTemplateId
        {
            get => mItemTemplateId;
            set
            {
                mItemTemplateId = value;
                Refresh();
            }
        }

        public override int ItemCount => mItemsSource.Count();

        public object GetItem(int position) => mItemsSource.ElementAt(position);

        public override RecyclerViewBase.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var bindingContext = new MvxAndroidBindingContext(mContext, this);
            mRows.Add(bindingContext);
            var holder = new MvxRecyclerViewHolder(bindingContext.BindingInflate(ItemTemplateId, parent, false), bindingContext);
            holder.ItemView.Click += (s, e) => Execute(ItemClick, holder.DataContext);
            return holder;
        }

        public override void OnBindViewHolder(RecyclerViewBase.ViewHolder holder, int position)
            => ((MvxRecyclerViewHolder)holder).DataContext = GetItem(position);

        private static void Execute(ICommand command, object item)
        {
            if (command != null && command.CanExecute(item))
                command.Execute(item);
        }

        // The rows shown so far are let go; the recycler view makes them again.
        private void Refresh()
        {
            foreach (var row in mRows)
                row.ClearAllBindings();
            mRows.Clear();
            NotifyDataSetChanged();
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (DeviceHost.Loop.IsUiThread)
                Refresh();
            else
                DeviceHost.Loop.Post(Refresh);
        }
    }

    public class MvxRecyclerViewHolder : RecyclerViewBase.ViewHolder
    {
        private readonly MvxAndroidBindingContext mBindingContext;

        public MvxRecyclerViewHolder(View itemView, MvxAndroidBindingContext bindingContext) : base(itemView)
        {
            mBindingContext = bindingContext;
        }

        public object DataContext
        {
            get => mBindingContext.DataContext;
            set => mBindingContext.DataContext = value;
        }
    }
}

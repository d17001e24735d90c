/*
 * A ListView that pairs an MvvmCross adapter with a header view and a footer view. The
 * constructors create or accept an MvxAdapter and give it the item template from the layout, but
 * they do not attach it. Until Setup runs, ItemsSource values are kept in a field. Setup adds the
 * header and footer first and only then attaches the adapter and the pending items. ListView then
 * wraps the adapter in a HeaderViewListAdapter, which the Adapter getter unwraps. Click and
 * long-click positions are shifted by one to skip the header before they are mapped to bound
 * items.
 */
using System;
using System.Linq;
using System.Windows.Input;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.Attributes;
using MvvmCross.Binding.Extensions;
using MvvmCross.Platforms.Android.Binding.Views;

namespace Velvivex.Android.Controls
{
    public class HeaderAndFooterListView : ListView
    {
        /// <summary>
        /// Adapter built in the constructor and held back until Setup attaches it.
        /// </summary>
        private MvxAdapter _mInitializedAdapter;
        /// <summary>
        /// ItemsSource assigned before Setup. It is handed to the adapter once Setup runs.
        /// </summary>
        private System.Collections.IEnumerable _mInitializedItemsSource;

        public View Footer { get; set; }
        public View Header { get; set; }

        public HeaderAndFooterListView(Context context, IAttributeSet attrs)
            : this(context, attrs, new MvxAdapter(context))
        {
        }

        public HeaderAndFooterListView(Context context, IAttributeSet attrs, MvxAdapter adapter)
            : base(context, attrs)
        {
            int itemSource = MvxAttributeHelpers.ReadListItemTemplateId(context, attrs);
            adapter.ItemTemplateId = itemSource;

            _mInitializedAdapter = adapter;
            SetupItemClickListeners();
        }

        public void Setup(View header, View footer)
        {
            // Runs only the first time. Once an adapter is attached, later calls do nothing, so
            // the header and footer cannot be added twice.
            if (Adapter == null)
            {
                Header = header;
                Footer = footer;

                AddHeaderView(Header);
                AddFooterView(Footer);

                Adapter = _mInitializedAdapter;
                ItemsSource = _mInitializedItemsSource;
            }
        }

        public new MvxAdapter Adapter
        {
            get
            {
                if (base.Adapter == null)
                    return null;
                // With a header or footer present, ListView stores a HeaderViewListAdapter, so the
                // MvxAdapter has to be taken from WrappedAdapter.
                var adapter = base.Adapter as HeaderViewListAdapter;
                if (adapter != null)
                    return adapter.WrappedAdapter as MvxAdapter;
                return base.Adapter as MvxAdapter;
            }
            set
            {
                var currentAdapter = Adapter;
                if (currentAdapter == value)
                    return;

                // When one adapter replaces another, the bound items and template carry over to
                // it, so bindings survive the swap.
                if (currentAdapter != null && value != null)
                {
                    value.ItemsSource = currentAdapter.ItemsSource;
                    value.ItemTemplateId = currentAdapter.ItemTemplateId;
                }

                base.Adapter = value;
            }
        }

        [MvxSetToNullAfterBinding]
        public new System.Collections.IEnumerable ItemsSource
        {
            get
            {
                // Before Setup the values are read from and written to the pending field; after
                // Setup they go straight to the adapter.
                if (Adapter != null)
                    return Adapter.ItemsSource;
                else
                    return _mInitializedItemsSource;
            }
            set
            {
                if (Adapter != null)
                    Adapter.ItemsSource = value;
                else
                    _mInitializedItemsSource = value;
            }
        }

        public int ItemTemplateId
        {
            // Both accessors go through Adapter, so they need Setup to have attached it first.
            get { return Adapter.ItemTemplateId; }
            set { Adapter.ItemTemplateId = value; }
        }

        public new ICommand ItemClick { get; set; }

        public new ICommand ItemLongClick { get; set; }

        protected void SetupItemClickListeners()
        {
            // The base ListView events are translated into the ICommand properties, which hide the
            // base events so they can be bound.
            base.ItemClick += (sender, args) => ExecuteCommandOnItem(ItemClick, args.Position);

            base.ItemLongClick += (sender, args) => ExecuteCommandOnItem(ItemLongClick, args.Position);

        }

        protected virtual void ExecuteCommandOnItem(ICommand command, int position)
        {
            // The offsets assume exactly one header and one footer, as added by Setup. For
            // example, with 3 items, position 0 is the header, 1 to 3 are items, and 4 (3 + 1) is
            // the footer. Position 2 then maps to raw item index 1.
            if (command == null || position == 0 || position == ItemsSource.Count() + 1)
                return;

            object item = Adapter.GetRawItem(position - 1);
            if (item == null)
                return;

            // The command receives the bound data item, not the position, and runs only if
            // CanExecute accepts that item.
            if (!command.CanExecute(item))
                return;

            command.Execute(item);
        }
    }
}

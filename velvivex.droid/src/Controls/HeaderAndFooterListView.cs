/*
 * List view for MvvmCross bindings that keeps one header and one footer row around the bound
 * items. The MvxAdapter is built in the constructor but only attached by Setup, after the header
 * and footer views are added; until then ItemsSource values are held in a field and handed to the
 * adapter in Setup. Item clicks and long clicks run bound commands with the data item, skipping
 * the header and footer rows and shifting positions by one.
 */
using System;
using System.Collections;
using System.Windows.Input;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.Attributes;
using MvvmCross.Binding.Droid.ResourceHelpers;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Platform.Core;
using MvvmCross.Binding.ExtensionMethods;

namespace velvivex.droid.Controls
{
    public class HeaderAndFooterListView : ListView
    {
        /// <summary>
        /// Adapter built at construction and held until Setup attaches it.
        /// </summary>
        MvxAdapter mInitializedAdapter;
        IEnumerable mInitializedItemsSource;

        public View Footer { get; set; }
        public View Header { get; set; }

        public HeaderAndFooterListView(Context context, IAttributeSet attrs)
            : this(context, attrs, new MvxAdapter(context))
        {
        }

        public HeaderAndFooterListView(Context context, IAttributeSet attrs, MvxAdapter adapter)
          : base(context, attrs)
        {
            // Reads the item template id from the XML attributes so rows use the layout named in
            // the markup.
            var itemIdid = MvxAttributeHelpers.ReadAttributeValue(context, attrs,
                                                                  MvxSingleton<IMvxAndroidBindingResource>.Instance.ListViewStylableGroupId,
                                                                  MvxSingleton<IMvxAndroidBindingResource>.Instance.ListItemTemplateId);
            adapter.ItemTemplateId = itemIdid;
            mInitializedAdapter = adapter;

            SetupItemClickListeners();
        }

        public void Setup(View header, View footer)
        {
            // Runs once: after the adapter is attached, later calls do nothing. Header and footer
            // are added before the adapter so ListView wraps it in a HeaderViewListAdapter.
            if (Adapter == null)
            {
                Header = header;
                Footer = footer;
                AddHeaderView(Header);
                AddFooterView(Footer);
                Adapter = mInitializedAdapter;
                ItemsSource = mInitializedItemsSource;
            }
        }

        public MvxAdapter Adapter
        {
            get
            {
                if (base.Adapter == null)
                    return null;

                // Once headers or footers exist, ListView holds a HeaderViewListAdapter, so the
                // MvxAdapter is unwrapped here.
                if (base.Adapter is HeaderViewListAdapter headerListAdapter)
                    return headerListAdapter.WrappedAdapter as MvxAdapter;

                return base.Adapter as MvxAdapter;
            }
            set
            {
                var originalAdapter = Adapter;
                if (originalAdapter == value)
                    return;

                // Swapping adapters carries over the bound items and template so the list keeps
                // its content.
                if (originalAdapter != null && value != null)
                {
                    value.ItemsSource = originalAdapter.ItemsSource;
                    value.ItemTemplateId = originalAdapter.ItemTemplateId;
                }
                base.Adapter = value;
            }
        }

        [MvxSetToNullAfterBinding]
        public IEnumerable ItemsSource
        {
            get
            {
                if (Adapter != null)
                    return Adapter.ItemsSource;

                // Before Setup, reads return the value held for the adapter.
                return mInitializedItemsSource;
            }
            set
            {
                if (Adapter != null)
                    Adapter.ItemsSource = value;
                else
                    mInitializedItemsSource = value;
            }
        }

        /// <summary>
        /// Uses Adapter directly, so it needs Setup to have run; before that Adapter is null.
        /// </summary>
        public int ItemTemplateId
        {
            get { return Adapter.ItemTemplateId; }
            set { Adapter.ItemTemplateId = value; }
        }

        public ICommand ItemClick { get; set; }
        public ICommand ItemLongClick { get; set; }

        protected void SetupItemClickListeners()
        {
            base.ItemClick += (object sender, AdapterView.ItemClickEventArgs args) =>
            {
                ExecuteCommandOnItem(ItemClick, args.Position);
            };

            base.ItemLongClick += (object sender, AdapterView.ItemLongClickEventArgs args) =>
            {
                ExecuteCommandOnItem(ItemLongClick, args.Position);
            };
        }

        protected virtual void ExecuteCommandOnItem(ICommand command, int position)
        {
            if (command == null)
                return;

            // Example with 3 items: position 0 is the header, 1 to 3 map to items 0 to 2, and 4
            // (Count + 1) is the footer.
            if (position == 0) // Only in case position is the header
                return;

            if (position == ItemsSource.Count() + 1) // Only in case position is the footer
                return;

            var item = Adapter.GetRawItem(position - 1); //since we have one header
            if (item == null)
                return;

            // The command gets the data item, not the position, for both CanExecute and Execute.
            if (!command.CanExecute(item))
                return;

            command.Execute(item);
        }
    }
}

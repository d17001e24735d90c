// Stand-in for MvvmCross.Platforms.Android.Binding.Views.MvxListView of MvvmCross 9.0: a list whose rows come from
// ItemsSource through an MvxAdapter and the item template of the layout; a row tap runs the bound
// ItemClick command with the row's item.
using System.Collections;
using System.Windows.Input;
using Android.Content;
using Android.Util;
using Android.Widget;
using MvvmCross.Binding.Attributes;

namespace MvvmCross.Platforms.Android.Binding.Views
{
    public class MvxListView : ListView
    {
        public MvxListView(Context context, IAttributeSet attrs) : this(context, attrs, new MvxAdapter(context))
        {
        }

        public MvxListView(Context context, IAttributeSet attrs, IMvxAdapter adapter) : base(context, attrs)
        {
            adapter.ItemTemplateId = MvxAttributeHelpers.ReadListItemTemplateId(context, attrs);
            Adapter = adapter;
            base.ItemClick += (s, e) => Execute(ItemClick, e.Position);
        }

        public new IMvxAdapter Adapter
        {
            get => (base.Adapter as HeaderViewListAdapter)?.WrappedAdapter as IMvxAdapter ?? base.Adapter as IMvxAdapter;
            set => base.Adapter = value;
        }

        [MvxSetToNullAfterBinding]
        public IEnumerable ItemsSource
        {
            get => Adapter.ItemsSource;
            set => Adapter.ItemsSource = value;
        }

        public new ICommand ItemClick { get; set; }

        private bool Execute(ICommand command, int position)
        {
            var item = Adapter.GetRawItem(position - HeaderViewsCount);
            if (command == null || item == null || !command.CanExecute(item))
                return false;
            command.Execute(item);
            return true;
        }
    }
}

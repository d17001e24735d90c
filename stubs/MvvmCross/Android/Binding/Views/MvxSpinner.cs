// Stand-in for MvvmCross.Platforms.Android.Binding.Views.MvxSpinner of MvvmCross 9.0: a spinner over ItemsSource
// (item template from the layout); picking a row sets SelectedItem (two-way, SelectedItemChanged)
// and runs the HandleItemSelected command with the item; setting SelectedItem selects its row.
using System;
using System.Collections;
using System.Windows.Input;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using MvvmCross.Binding.Attributes;

namespace MvvmCross.Platforms.Android.Binding.Views
{
    /// <summary>
    /// Both constructor paths end in Init, though the JNI one sets no item template. Because the
    /// SelectedItem setter stores its value before SetSelection, the handler sees a selection made
    /// in code as equal to the stored item, so it raises no SelectedItemChanged and runs no
    /// command.
    /// </summary>
    public class MvxSpinner : Spinner
    {
        private object mSelectedItem;

        public MvxSpinner(Context context, IAttributeSet attrs) : this(context, attrs, new MvxAdapter(context))
        {
        }

        public MvxSpinner(Context context, IAttributeSet attrs, IMvxAdapter adapter) : base(context, attrs)
        {
            adapter.ItemTemplateId = MvxAttributeHelpers.ReadListItemTemplateId(context, attrs);
            Init(adapter);
        }

        protected MvxSpinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Init(new MvxAdapter(Context));
        }

        private void Init(IMvxAdapter adapter)
        {
            Adapter = adapter;
            ItemSelected += (s, e) =>
            {
                var item = Adapter.GetRawItem(e.Position);
                if (Equals(item, mSelectedItem))
                    return;
                mSelectedItem = item;
                SelectedItemChanged?.Invoke(this, EventArgs.Empty);
                if (HandleItemSelected?.CanExecute(item) == true)
                    HandleItemSelected.Execute(item);
            };
        }

        public new IMvxAdapter Adapter
        {
            get => base.Adapter as IMvxAdapter;
            set => base.Adapter = value;
        }

        [MvxSetToNullAfterBinding]
        public IEnumerable ItemsSource
        {
            get => Adapter.ItemsSource;
            set => Adapter.ItemsSource = value;
        }

        public object SelectedItem
        {
            get => mSelectedItem;
            set
            {
                mSelectedItem = value;
                var position = Adapter.GetPosition(value);
                if (position >= 0)
                    SetSelection(position);
            }
        }

        public event EventHandler SelectedItemChanged;

        public ICommand HandleItemSelected { get; set; }
    }
}

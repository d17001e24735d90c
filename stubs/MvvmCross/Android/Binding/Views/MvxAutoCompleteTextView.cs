// Stand-in for MvvmCross.Platforms.Android.Binding.Views.MvxAutoCompleteTextView of MvvmCross 9.0: a text box
// whose suggestions are ItemsSource rows (item template from the layout); typing sets PartialText, picking a
// suggestion sets SelectedObject (both two-way) and puts the item's text in the box.
using System;
using System.Collections;
using Android.Content;
using Android.Util;
using Android.Widget;
using MvvmCross.Binding.Attributes;

namespace MvvmCross.Platforms.Android.Binding.Views
{
    public class MvxAutoCompleteTextView : AutoCompleteTextView
    {
        private object mSelectedObject;

        public MvxAutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var adapter = new MvxAdapter(context) { ItemTemplateId = MvxAttributeHelpers.ReadListItemTemplateId(context, attrs) };
            Adapter = adapter;
            TextChanged += (s, e) => PartialTextChanged?.Invoke(this, EventArgs.Empty);
            ItemClick += (s, e) =>
            {
                mSelectedObject = adapter.GetRawItem(e.Position);
                Text = mSelectedObject?.ToString();
                SelectedObjectChanged?.Invoke(this, EventArgs.Empty);
            };
        }

        public new MvxAdapter Adapter
        {
            get => (MvxAdapter)base.Adapter;
            set => base.Adapter = value;
        }

        [MvxSetToNullAfterBinding]
        public IEnumerable ItemsSource
        {
            get => Adapter.ItemsSource;
            set => Adapter.ItemsSource = value;
        }

        public string PartialText
        {
            get => Text;
            set => Text = value;
        }

        public event EventHandler PartialTextChanged;

        public object SelectedObject
        {
            get => mSelectedObject;
            set => mSelectedObject = value;
        }

        public event EventHandler SelectedObjectChanged;
    }
}

// Stand-in for Android.Widget.AutoCompleteTextView of .NET for Android: a text box with a suggestion list;
// typing two or more characters into the focused box opens it, as on Android; the device picks one
// (ListSelection + PerformCompletion), which fires ItemClick.
using System;
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public class AutoCompleteTextView : EditText
    {
        public AutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            TextChanged += (s, e) =>
            {
                if (IsFocused && (Text?.Length ?? 0) >= 2)
                    ShowDropDown();
            };
        }

        public IListAdapter Adapter { get; set; }
        public bool IsPopupShowing { get; private set; }
        public int ListSelection { get; set; } = -1;

        public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;

        public void ShowDropDown() => IsPopupShowing = true;
        public void DismissDropDown() => IsPopupShowing = false;

        public void PerformCompletion()
        {
            if (Adapter == null || ListSelection < 0 || ListSelection >= Adapter.Count)
                return;
            var view = Adapter.GetView(ListSelection, null, null);
            ItemClick?.Invoke(this, new AdapterView.ItemClickEventArgs(null, view, ListSelection, Adapter.GetItemId(ListSelection)));
            DismissDropDown();
        }
    }
}

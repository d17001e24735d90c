// Stand-in for Android.Widget.Spinner of .NET for Android: shows its selected row; SetSelection (the device's
// pick) fires ItemSelected when the selection changes, and a filled adapter selects its first row, as on Android;
// it is clickable, so a tap reaches PerformClick.
using System;
using Android.Content;
using Android.Runtime;
using Android.Stubs;
using Android.Util;

namespace Android.Widget
{
    public class Spinner : AdapterView, IDialogInterfaceOnClickListener
    {
        public Spinner(Context context) : base(context, null)
        {
            Clickable = true;
        }

        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Clickable = true;
        }

        public Spinner(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs)
        {
            Clickable = true;
        }

        protected Spinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Clickable = true;
        }

        public int SelectedItemPosition { get; private set; } = InvalidPosition;

        public virtual ISpinnerAdapter Adapter
        {
            get => (ISpinnerAdapter)RawAdapter;
            set => RawAdapter = value;
        }

        public void SetSelection(int position) => SetSelection(position, false);

        public void SetSelection(int position, bool animate)
        {
            if (position < 0 || position >= Count || position == SelectedItemPosition)
                return;
            SelectedItemPosition = position;
            ShowSelected();
            // ItemSelected is raised at once, inside this call; on Android the listener hears of
            // the change only after the next layout pass.
            OnItemSelected(position);
        }

        public virtual void OnClick(IDialogInterface dialog, int which)
        {
            SetSelection(which);
            dialog.Dismiss();
        }

        protected override void OnDataChanged()
        {
            if (Count == 0)
            {
                // An emptied adapter raises no event here; Android's AdapterView reports the loss
                // of selection through onNothingSelected.
                SelectedItemPosition = InvalidPosition;
                RemoveAllViews();
                return;
            }
            if (SelectedItemPosition >= Count || SelectedItemPosition < 0)
            {
                SelectedItemPosition = 0;
                DeviceHost.Loop.Post(() => OnItemSelected(SelectedItemPosition));
            }
            ShowSelected();
        }

        void ShowSelected()
        {
            RemoveAllViews();
            AddView(RawAdapter.GetView(SelectedItemPosition, null, this));
        }
    }
}

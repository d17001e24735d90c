/*
 * Builds a titleless dialog with a transparent window around a layout inflated with MvvmCross
 * bindings, and makes it closable only from code.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V4;

namespace velvivex.droid.Views.Dialogs
{
    [Register("velvivex.droid.Views.Dialogs.BreakdownDialog")]
    public class BreakdownDialog : MvxDialogFragment
    {
        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // The binding context must exist before BindingInflate, which binds the inflated views
            // to it.
            this.EnsureBindingContextIsSet();
            var view = this.BindingInflate(Resource.Layout.dialog_breakdown, null);
            // UnbackableDialog ignores back presses, and with SetCancelable(false) and the
            // outside-touch setting below, user gestures cannot close it.
            var dialog = new UnbackableDialog(Activity);
            // Android requires window features to be requested before SetContentView.
            dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
            dialog.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);
            dialog.SetContentView(view);
            dialog.SetCancelable(false);
            dialog.SetCanceledOnTouchOutside(false);
            Init(view);
            return dialog;
        }

        void Init(View view)
        {

        }

    }
}

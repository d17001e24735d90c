/*
 * Wraps a binding-inflated map detail layout in the dialog created by the base fragment, removing
 * the title bar and the window background so only the layout shows.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V4;

namespace velvivex.droid.Views.Dialogs
{
    [Register("velvivex.droid.Views.Dialogs.MapDetailDialog")]
    public class MapDetailDialog : MvxDialogFragment
    {
        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            this.EnsureBindingContextIsSet();
            var view = this.BindingInflate(Resource.Layout.dialog_map_detail, null);
            // No cancel restrictions are added here, unlike BreakdownDialog.
            var dialog = base.OnCreateDialog(savedInstanceState);
            dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
            dialog.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);
            dialog.SetContentView(view);
            return dialog;
        }

    }
}

/*
 * Shows the bound route selection layout in a titleless dialog with a transparent background, and
 * lets a caller run code when the user cancels it.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V4;
using System;

namespace velvivex.droid.Views.Dialogs
{
    [Register("velvivex.droid.Views.Dialogs.SelectRouteDialog")]
    public class SelectRouteDialog : MvxDialogFragment
    {
        /// <summary>
        /// Optional callback; while it is null, a cancel does only the base handling.
        /// </summary>
        public Action OnCancelAction { get; set; }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            this.EnsureBindingContextIsSet();
            var view = this.BindingInflate(Resource.Layout.dialog_select_route, null);
            var dialog = base.OnCreateDialog(savedInstanceState);
            dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
            dialog.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);
            dialog.SetContentView(view);
            return dialog;
        }

        public override void OnCancel(IDialogInterface dialog)
        {
            // Base handling runs first, then the callback. It fires on cancels such as a back
            // press or an outside tap, not when the dialog is dismissed from code.
            base.OnCancel(dialog);

            OnCancelAction?.Invoke();
        }

    }
}

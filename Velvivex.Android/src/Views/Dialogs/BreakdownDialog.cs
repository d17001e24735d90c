/*
 * Builds the breakdown popup as a bound dialog that back presses and outside touches cannot close.
 * OnCreateDialog inflates the BreakdownDialog layout against the fragment's ViewModel and places
 * it in an UnbackableDialog. The dialog then closes only when code dismisses it, as
 * WorkAssignmentHistoryFragment does through HideBreakdownPopup.
 */
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Velvivex.Core.ViewModels;
using MvvmCross.Platforms.Android.Views.Fragments;

namespace Velvivex.Android.Views.Dialogs
{
    public class BreakdownDialog : MvxDialogFragment
    {
        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // The binding context must exist before BindingInflate, or the layout's bindings would
            // have no ViewModel to attach to.
            this.EnsureBindingContextIsSet();

            var view = this.BindingInflate(Resource.Layout.BreakdownDialog, null);
            var builder = new UnbackableDialog(Activity);
            // Android accepts window features only before content is set, so this call has to
            // precede SetContentView.
            builder.RequestWindowFeature((int)WindowFeatures.NoTitle);
            builder.Window.SetBackgroundDrawableResource(global::Android.Resource.Color.Transparent);
            builder.SetContentView(view);
            builder.SetCancelable(false);
            builder.SetCanceledOnTouchOutside(false);

            this.Init(view);

            return builder;
        }

        void Init(View view)
        {
        }
    }
}

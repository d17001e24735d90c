/*
 * Shows the MapDetailDialog layout, bound to this fragment's ViewModel, inside the dialog that the
 * base DialogFragment creates. No cancel settings are changed here, so the dialog keeps the
 * default cancelable behaviour.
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
    public class MapDetailDialog : MvxDialogFragment
    {
        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            this.EnsureBindingContextIsSet();

            var view = this.BindingInflate(Resource.Layout.MapDetailDialog, null);

            var builder = base.OnCreateDialog(savedInstanceState);
            // Requested before SetContentView, because window features cannot be added once
            // content is set.
            builder.RequestWindowFeature((int)WindowFeatures.NoTitle);
            builder.Window.SetBackgroundDrawableResource(global::Android.Resource.Color.Transparent);
            builder.SetContentView(view);

            return builder;
        }
    }
}

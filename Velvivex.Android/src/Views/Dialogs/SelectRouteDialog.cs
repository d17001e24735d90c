/*
 * Shows the route selection layout, bound to the fragment's ViewModel, in a title-less transparent
 * dialog. It also lets the caller run code when the user cancels it.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Velvivex.Core.ViewModels;
using MvvmCross.Platforms.Android.Views.Fragments;

namespace Velvivex.Android.Views.Dialogs
{
    public class SelectRouteDialog : MvxDialogFragment
    {
        /// <summary>
        /// Optional callback run from OnCancel; when it is left null, cancelling only closes the
        /// dialog.
        /// </summary>
        public Action OnCancelAction { get; set; }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            this.EnsureBindingContextIsSet();

            var view = this.BindingInflate(Resource.Layout.SelectRouteDialog, null);

            var builder = base.OnCreateDialog(savedInstanceState);
            builder.RequestWindowFeature((int)WindowFeatures.NoTitle);
            builder.Window.SetBackgroundDrawableResource(global::Android.Resource.Color.Transparent);
            builder.SetContentView(view);

            return builder;
        }

        /// <summary>
        /// Android calls this when the dialog is cancelled, for example by back press or an outside
        /// touch, and not when code calls Dismiss.
        /// </summary>
        public override void OnCancel(IDialogInterface dialog)
        {
            base.OnCancel(dialog);

            if (OnCancelAction != null)
            {
                this.OnCancelAction();
            }
        }
    }
}

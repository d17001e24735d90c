/*
 * Hosts the claim attachment tab by inflating the bound view_claim_attachment layout on the plain
 * BaseFragment. All of its behavior comes from the layout's bindings.
 */
using Android.Content;
using Android.OS;
using Android.Provider;
using Android.Views;

using Velvivex.Android.Controls;
using Velvivex.Android.Views.Dialogs;
using Velvivex.Core;
using Velvivex.Core.Enums;
using Velvivex.Core.Models;
using Velvivex.Core.ViewModels;

using MvvmCross.Core;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.ViewModels;

using AndroidX.Fragment.App;
using Velvivex.Android.Extensions;

namespace Velvivex.Android.Views.Fragments
{
    public class ClaimAttachmentFragment : BaseFragment
    {
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override global::Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            this.EnsureBindingContextIsSet(inflater);

            var view = this.BindingInflate(Resource.Layout.view_claim_attachment, null);
            Init(view);

            return view;
        }

        /// <summary>
        /// Receives the inflated root after binding and wires nothing; code that needs direct view
        /// references belongs here.
        /// </summary>
        private void Init(global::Android.Views.View view)
        {

        }
    }
}

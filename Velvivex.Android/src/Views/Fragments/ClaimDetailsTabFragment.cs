/*
 * Builds the claim details tab: a list with a header, and a footer that carries the create, cancel
 * and last-claims buttons. The header and footer are inflated through the hosting CreateClaimView.
 * Their bindings therefore resolve against that activity's view model rather than this fragment's.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Velvivex.Android.Controls;
using Velvivex.Android.Extensions;
using Velvivex.Core.ViewModels;

using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views.Fragments;

using System.Collections.Generic;

namespace Velvivex.Android.Views.Fragments
{
    public class ClaimDetailsTabFragment : BaseFragment
    {
        private HeaderAndFooterListView mClaimsLv;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);           
        }

        public override global::Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            this.EnsureBindingContextIsSet(inflater);

            var view = this.BindingInflate(Resource.Layout.view_claim_details_tab, null);
            Init(view);

            return view;
        }

        private void Init(global::Android.Views.View view)
        {
            // This cast throws InvalidCastException if the fragment is hosted by any activity
            // other than CreateClaimView.
            var claimDetailView = (CreateClaimView)Activity;
            var headerView = claimDetailView.BindingInflate(Resource.Layout.view_list_header_claim_details, null);
            var footerView = claimDetailView.BindingInflate(Resource.Layout.view_list_footer_claim_details, null);

            // These buttons live in the footer layout, so they are looked up there and not in the
            // fragment's root view.
            new List<global::Android.Views.View>()
                    {
                        footerView.FindViewById(Resource.Id.btnCreateClaims),
                        footerView.FindViewById(Resource.Id.btnCancel),
                        footerView.FindViewById(Resource.Id.btnLastClaims)
                    }
                    .SetButtonEffectsByFilter("#66000000");

            // If view_claim_details_tab has no lvClaimHistory, FindViewById returns null and Setup
            // throws.
            mClaimsLv = view.FindViewById<HeaderAndFooterListView>(Resource.Id.lvClaimHistory);
            mClaimsLv.Setup(headerView, footerView);
        }
    }
}

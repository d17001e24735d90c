/*
 * Builds the claim details tab, a claims list with a bound header row and a bound item row. Init
 * inflates both rows through the hosting CreateClaimView activity, applies button effects to the
 * header's three buttons and passes both views to the list's Setup.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using velvivex.core.ViewModels;
using velvivex.droid.Controls;
using velvivex.droid.Extensions;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V4;
using System.Collections.Generic;

namespace velvivex.droid.Views.Fragments
{
    [Register("velvivex.droid.Views.Fragments.ClaimDetailsTabFragment")]
    public class ClaimDetailsTabFragment : BaseFragment
    {
        /// <summary>
        /// Holds the configured claims list after Init returns.
        /// </summary>
        HeaderAndFooterListView mClaimsLv;

        void Init(View view)
        {
            // Precondition: the host activity must be CreateClaimView. The rows below are inflated
            // with that activity's binding context, not this fragment's.
            CreateClaimView createClaimView = Activity as CreateClaimView;

            var claimitemView = createClaimView.BindingInflate(Resource.Layout.row_claim_details, null);
            var claimHeaderView = createClaimView.BindingInflate(Resource.Layout.row_claim_header, null);

            List<View> buttons = new List<View>();
            buttons.Add(claimHeaderView.FindViewById(Resource.Id.btnAdd));
            buttons.Add(claimHeaderView.FindViewById(Resource.Id.btnClear));
            buttons.Add(claimHeaderView.FindViewById(Resource.Id.ibAdd));
            buttons.SetButtonEffectsByFilter("#66000000");

            mClaimsLv = view.FindViewById<HeaderAndFooterListView>(Resource.Id.lvClaims);
            // Setup receives the item row first and the header row second.
            mClaimsLv.Setup(claimitemView, claimHeaderView);
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            this.EnsureBindingContextIsSet(inflater);
            var view = this.BindingInflate(Resource.Layout.fragment_claim_details, null);

            Init(view);

            return view;
        }

    }
}

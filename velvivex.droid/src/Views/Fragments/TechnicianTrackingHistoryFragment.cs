/*
 * Builds the tracking history screen: it inflates fragment_tracking_history with bindings, gives
 * three button areas a pressed-state effect, and attaches a bound details_tracking_data header and
 * a loading footer to the HeaderAndFooterListView.
 */
using System.Collections.Generic;
using Android.OS;
using Android.Views;
using velvivex.core.ViewModels;
using velvivex.droid.Controls;
using velvivex.droid.Extensions;
using velvivex.droid.Views.Dialogs;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Binding.Droid.BindingContext;

namespace velvivex.droid.Views.Fragments
{
    public class TechnicianTrackingHistoryFragment : BaseFragment<TechnicianTrackingHistoryViewModel>
    {
        BreakdownDialog mDialog;

        private void Init(View view)
        {
            List<View> buttonBackViews = new List<View>();
            buttonBackViews.Add(view.FindViewById(Resource.Id.buttonView));
            buttonBackViews.Add(view.FindViewById(Resource.Id.buttonGroupView));
            buttonBackViews.Add(view.FindViewById(Resource.Id.buttonClaimFromStoreView));
            // The same filter value is applied to all three button areas.
            buttonBackViews.SetButtonEffectsByFilter("#66000000");

            // Header and footer go through BindingInflate so they bind to this fragment's view
            // model like the list itself.
            var header = this.BindingInflate(Resource.Layout.details_tracking_data, null);
            var footer = this.BindingInflate(Resource.Layout.view_footer_loading, null);

            var items = view.FindViewById<HeaderAndFooterListView>(Resource.Id.menu_tracking_data);
            // Setup receives both views before any rows are shown.
            items.Setup(header, footer);
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            this.EnsureBindingContextIsSet(inflater);

            var view = this.BindingInflate(Resource.Layout.fragment_tracking_history, null);

            Init(view);

            return view;
        }
    }
}

/*
 * Shows the work cost list with a bound header and a shared footer layout. It sets no tab button
 * effects and offers no view interface to its view model.
 */
using Android.OS;
using Android.Views;
using velvivex.core.ViewModels;
using velvivex.droid.Extensions;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Support.V4;
using velvivex.droid.Controls;

namespace velvivex.droid.Views.Fragments
{
    public class WorkCostFragment : BaseFragment<WorkCostViewModel>
    {
        HeaderAndFooterListView mWorkCostLv;

        void Init(View view)
        {
            var headerView = this.BindingInflate(Resource.Layout.list_view_header_workcost, null);
            var footerView = this.BindingInflate(Resource.Layout.list_view_footer, null);

            // The list is found by the lstWorkAssignment id inside the fragment_workcost layout,
            // so that layout must contain a HeaderAndFooterListView with this id.
            mWorkCostLv = view.FindViewById<HeaderAndFooterListView>(Resource.Id.lstWorkAssignment);
            mWorkCostLv.Setup(headerView, footerView);
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            this.EnsureBindingContextIsSet(inflater);
            var view = this.BindingInflate(Resource.Layout.fragment_workcost, null);
            Init(view);
            return view;
        }
    }
}

/*
 * Shows the work cost list with a bound header and a shared footer, driven by WorkCostViewModel.
 * OnCreateView sets the binding context, inflates the layout and calls Init to attach the header
 * and footer. Unlike the other list fragments here, it adds no press effects to root, back or
 * close views.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Velvivex.Android.Controls;
using Velvivex.Android.Extensions;
using Velvivex.Android.Attributes;
using Velvivex.Core.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.ViewModels;

namespace Velvivex.Android.Views.Fragments
{
    [MvxFragment(typeof(MainViewModel), Resource.Id.content_frame)]
    [Register("velvivex.android.views.fragments.WorkCostFragment")]
    public class WorkCostFragment : BaseFragment<WorkCostViewModel>
    {
        private HeaderAndFooterListView mWorkCostLv;
        void Init(View view)
        {
            // Binding inflation lets the header and footer rows read values from the same
            // ViewModel as the list.
            var headerView = this.BindingInflate(Resource.Layout.WorkCostListViewItemHeader, null);
            var footerView = this.BindingInflate(Resource.Layout.HeaderFooterView, null);
            mWorkCostLv = view.FindViewById<HeaderAndFooterListView>(Resource.Id.lvWorkCost);

            mWorkCostLv.Setup(headerView, footerView);
        }
        
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // EnsureBindingContextIsSet has to come first, since BindingInflate needs the binding
            // context to attach bindings.
            this.EnsureBindingContextIsSet(inflater);
            var view = this.BindingInflate(Resource.Layout.WorkCostFragment, null);
            
            Init(view);
            return view;
        }
    }
}

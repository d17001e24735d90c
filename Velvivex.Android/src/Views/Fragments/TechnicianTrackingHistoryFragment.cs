/*
 * Shows a technician's tracking history in a list with a bound header and footer, using the
 * TechnicianTrackingHistoryViewModel. OnCreateView sets the binding context, inflates the layout
 * and calls Init. Init adds press effects to the root, back and close views, inflates the header
 * and footer rows with bindings, and attaches them to the list.
 */
using System.Collections.Generic;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Velvivex.Android.Extensions;
using Velvivex.Android.Attributes;
using Velvivex.Android.Controls;
using Velvivex.Android.Views.Dialogs;
using Velvivex.Core.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.ViewModels;

namespace Velvivex.Android.Views.Fragments
{
    [MvxFragment(typeof(MainViewModel), Resource.Id.content_frame)]
    [Register("velvivex.android.views.fragments.TechnicianTrackingHistoryFragment")]
    public class TechnicianTrackingHistoryFragment : BaseFragment<TechnicianTrackingHistoryViewModel>
    {
        private BreakdownDialog mDialog;

        void Init(View view)
        {
            new List<View>()
            {
                view.FindViewById(Resource.Id.rootView),
                view.FindViewById(Resource.Id.btnBack),
                view.FindViewById(Resource.Id.btnClose)
            }.SetButtonEffectsByFilter("#66000000");
            // The header and footer are inflated through BindingInflate, so they bind to the same
            // ViewModel as the rest of the fragment.
            var headerView = this.BindingInflate(Resource.Layout.TechnicianWorkTrackingHistoryListViewItemHeader, null);
            var footerView = this.BindingInflate(Resource.Layout.HeaderFooterView, null);
            // The list reuses the lvWorkCost id, which the other list layouts in this project also
            // use.
            var lvTrackingHistory = view.FindViewById<HeaderAndFooterListView>(Resource.Id.lvWorkCost);

            lvTrackingHistory.Setup(headerView, footerView);
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The binding context must be set before BindingInflate, or the inflated bindings have
            // no ViewModel to attach to.
            this.EnsureBindingContextIsSet(inflater);
            var view = this.BindingInflate(Resource.Layout.TechnicianTrackingHistoryFragment, null);
            
            Init(view);
            return view;
        }
    }
}

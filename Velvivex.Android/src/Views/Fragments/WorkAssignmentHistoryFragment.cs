/*
 * Shows the work assignment history list and can pop a blocking breakdown dialog on request from
 * its view model. OnCreate gives the view model this fragment as its View, so the view model can
 * call ShowBreakdownPopup and HideBreakdownPopup. Both methods run their dialog work on the UI
 * thread. The breakdown dialog shares this fragment's ViewModel, and Init sets up the list header,
 * footer and press effects.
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
    [Register("velvivex.android.views.fragments.WorkAssignmentHistoryFragment")]
    public class WorkAssignmentHistoryFragment : BaseFragment<WorkAssignmentHistoryViewModel>, IWorkAssignmentHistoryView
    {
        /// <summary>
        /// The most recently shown breakdown dialog, which HideBreakdownPopup dismisses.
        /// </summary>
        private BreakdownDialog mDialog;

        void Init(View view)
        {
            new List<View>()
            {
                view.FindViewById(Resource.Id.rootView),
                view.FindViewById(Resource.Id.btnBack),
                view.FindViewById(Resource.Id.btnClose)
            }.SetButtonEffectsByFilter("#66000000");
            // The header and footer rows are bound through BindingInflate to the same ViewModel as
            // the list.
            var headerView = this.BindingInflate(Resource.Layout.WorkAssignmentHistoryListViewItemHeader, null);
            var footerView = this.BindingInflate(Resource.Layout.HeaderFooterView, null);
            var lvWorkAssignments = view.FindViewById<HeaderAndFooterListView>(Resource.Id.lvWorkCost);

            lvWorkAssignments.Setup(headerView, footerView);
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Registers this fragment with the view model in OnCreate, before the view is created.
            ViewModel.View = this;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            this.EnsureBindingContextIsSet(inflater);
            var view = this.BindingInflate(Resource.Layout.WorkAssignmentHistoryFragment, null);
            
            Init(view);
            return view;
        }

        public void ShowBreakdownPopup()
        {
            // Queued ahead of the new dialog, so an earlier popup is dismissed before the next one
            // is created and shown.
            this.HideBreakdownPopup();
            this.Activity.RunOnUiThread(() =>
            {
                // The dialog gets this fragment's ViewModel, so its bindings show the same state.
                // Showing it through ChildFragmentManager ties it to this fragment.
                this.mDialog = new BreakdownDialog()
                {
                    ViewModel = ViewModel,
                };
                this.mDialog.Show(this.ChildFragmentManager, "BreakdownDialog");
            });
        }

        public void HideBreakdownPopup()
        {
            this.Activity.RunOnUiThread(() =>
            {
                // The null check covers a hide request that arrives before any popup has been
                // shown.
                if(this.mDialog != null)
                {
                    this.mDialog.Dismiss();
                }
            });
        }
    }
}

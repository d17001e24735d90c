/*
 * Shows the technicians list with a bound header row and a shared footer, driven by
 * TechniciansViewModel. OnCreateView prepares the binding context, inflates the layout and runs
 * Init. Init applies press effects to the root, back and close views and hands the inflated header
 * and footer to the list's Setup.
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
using Velvivex.Core.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.ViewModels;

namespace Velvivex.Android.Views.Fragments
{
    [MvxFragment(typeof(MainViewModel), Resource.Id.content_frame)]
    [Register("velvivex.android.views.fragments.TechniciansFragment")]
    public class TechniciansFragment : BaseFragment<TechniciansViewModel>
    {
        /// <summary>
        /// Keeps a reference to the list found in Init for as long as this fragment instance
        /// exists.
        /// </summary>
        private HeaderAndFooterListView mWorkCostLv;

        void Init(View view)
        {
            new List<View>()
            {
                view.FindViewById(Resource.Id.rootView),
                view.FindViewById(Resource.Id.btnBack),
                view.FindViewById(Resource.Id.btnClose)
            }.SetButtonEffectsByFilter("#66000000");
            // BindingInflate binds the header and footer rows to this fragment's ViewModel, so
            // they can show bound values just like the main layout.
            var headerView = this.BindingInflate(Resource.Layout.TechnicianListViewItemHeader, null);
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
            // Sets the binding context before inflating, because BindingInflate depends on it for
            // every binding in the layout.
            this.EnsureBindingContextIsSet(inflater);
            var view = this.BindingInflate(Resource.Layout.TechniciansFragment, null);
            
            Init(view);
            return view;
        }
    }
}

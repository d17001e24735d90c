/*
 * Inflates the bound technicians screen and applies button effects to its three action buttons. It
 * also sets up the work cost list with a bound header row and a per-technician item row.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using velvivex.core.ViewModels;
using velvivex.droid.Controls;
using velvivex.droid.Extensions;
using velvivex.droid.Resources;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V4;
using System.Collections.Generic;

namespace velvivex.droid.Views.Fragments
{
    [Register("velvivex.droid.Views.Fragments.TechniciansFragment")]
    public class TechniciansFragment : BaseFragment<TechniciansViewModel>
    {
        /// <summary>
        /// Holds the configured work cost list after Init returns.
        /// </summary>
        HeaderAndFooterListView mWorkCostLv;

        void Init(View view)
        {
            List<View> buttons = new List<View>();
            buttons.Add(view.FindViewById(Resource.Id.btnCancel));
            buttons.Add(view.FindViewById(Resource.Id.btnSave));
            buttons.Add(view.FindViewById(Resource.Id.btnClear));
            buttons.SetButtonEffectsByFilter("#66000000");

            // Both rows are inflated through this fragment's binding context, so their bindings
            // resolve against TechniciansViewModel.
            View technicianHeaderItemView = this.BindingInflate(Resource.Layout.row_techinician_work_cost_header, null);
            View technicianItemView = this.BindingInflate(Resource.Layout.row_technician_work_cost, null);

            mWorkCostLv = view.FindViewById<HeaderAndFooterListView>(Resource.Id.lvWorkCost);
            // Setup receives the header row first and the item row second.
            mWorkCostLv.Setup(technicianHeaderItemView, technicianItemView);

        }


        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The binding context must be set before BindingInflate here and before the row
            // inflations in Init.
            this.EnsureBindingContextIsSet(inflater);
            var view = this.BindingInflate(Resource.Layout.fragment_technicians, null);

            Init(view);

            return view;
        }
    }
}

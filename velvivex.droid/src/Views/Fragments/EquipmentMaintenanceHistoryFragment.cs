/*
 * Inflates the bound equipment maintenance history screen and applies button effects to its three
 * action buttons. It also sets up a header-and-footer list with a bound header row and item row.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using velvivex.core.ViewModels;
using velvivex.droid.Controls;
using velvivex.droid.Extensions;
using velvivex.droid.Views.Dialogs;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V4;
using System.Collections.Generic;

namespace velvivex.droid.Views.Fragments
{
    [Register("velvivex.droid.Views.Fragments.EquipmentMaintenanceHistoryFragment")]
    public class EquipmentMaintenanceHistoryFragment : BaseFragment<EquipmentMaintenanceHistoryViewModel>
    {
        BreakdownDialog mDialog;

        void Init(View view)
        {
            List<View> buttons = new List<View>();
            buttons.Add(view.FindViewById(Resource.Id.btnCancel));
            buttons.Add(view.FindViewById(Resource.Id.btnSave));
            buttons.Add(view.FindViewById(Resource.Id.btnClear));
            // Applies the pressed effect with the given ARGB color filter to the cancel, save and
            // clear buttons.
            buttons.SetButtonEffectsByFilter("#66000000");

            // Both rows are inflated through this fragment's binding context, so their bindings
            // resolve against this screen's view model.
            View maintenanceHistoryHeaderItemView = this.BindingInflate(Resource.Layout.row_equipment_maintenance_history_header, null);
            View maintenanceHistoryItemView = this.BindingInflate(Resource.Layout.row_equipment_maintenance_history, null);

            HeaderAndFooterListView workCostLv = view.FindViewById<HeaderAndFooterListView>(Resource.Id.lvWorkCost);
            // Setup receives the header row first and the item row second.
            workCostLv.Setup(maintenanceHistoryHeaderItemView, maintenanceHistoryItemView);

        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The binding context is set before any BindingInflate call, including the two row
            // inflations in Init.
            this.EnsureBindingContextIsSet(inflater);
            var view = this.BindingInflate(Resource.Layout.fragment_equipment_history_maintenance, null);

            Init(view);

            return view;
        }
    }
}

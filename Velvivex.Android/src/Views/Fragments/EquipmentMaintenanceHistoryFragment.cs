/*
 * Shows an equipment item's maintenance history as a bound list with a header row and the shared
 * loading footer. It also applies the standard button effect to the layout's save, create and
 * cancel buttons.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Velvivex.Android.Controls;
using Velvivex.Android.Extensions;
using Velvivex.Android.Views.Dialogs;
using Velvivex.Core.ViewModels;

using MvvmCross.Binding.BindingContext;
using MvvmCross.Core;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.ViewModels;

using System.Collections.Generic;

namespace Velvivex.Android.Views.Fragments
{
    public class EquipmentMaintenanceHistoryFragment : BaseFragment<EquipmentMaintenanceHistoryViewModel>
    {
        private BreakdownDialog mDialog;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);           
        }

        public override global::Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            this.EnsureBindingContextIsSet(inflater);

            // The root is inflated without a parent, and the fragment manager attaches the
            // returned view.
            var view = this.BindingInflate(Resource.Layout.view_equipment_maintenance_history, null);
            Init(view);

            return view;
        }

        private void Init(global::Android.Views.View view)
        {
            // SetButtonEffectsByFilter receives the three lookups as they are, and each id is
            // resolved in this fragment's root layout.
            new List<global::Android.Views.View>()
                    {
                        view.FindViewById(Resource.Id.btnSave),
                        view.FindViewById(Resource.Id.btnCreate),
                        view.FindViewById(Resource.Id.btnCancel)
                    }
                    .SetButtonEffectsByFilter("#66000000");

            // Both are inflated with this fragment's binding context, so their bindings target
            // EquipmentMaintenanceHistoryViewModel; Setup then attaches them to the list.
            var headerView = this.BindingInflate(Resource.Layout.view_list_header_equipment_history, null);
            var footerView = this.BindingInflate(Resource.Layout.view_list_footer_loading, null);

            var equipmentHistorysLv = view.FindViewById<HeaderAndFooterListView>(Resource.Id.lvEquipmentHistorys);
            equipmentHistorysLv.Setup(headerView, footerView);
        }
    }
}

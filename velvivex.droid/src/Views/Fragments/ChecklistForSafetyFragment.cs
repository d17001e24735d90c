/*
 * Inflates the bound safety checklist screen and keeps its checklist spinner on the view model's
 * selected checklist. Init styles the three action buttons, subscribes a handler to the view
 * model's property changes and applies the current selection once. The spinner therefore matches
 * the view model both when the view is created and after later selection changes.
 */
using System.Collections.Generic;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using velvivex.core.ViewModels;
using velvivex.droid.Extensions;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Droid.Support.V4;
using velvivex.core.Models;
using MvvmCross.Core.ViewModels;
using System;

namespace velvivex.droid.Views.Fragments
{
    [Register("velvivex.droid.Views.Fragments.ChecklistForSafetyFragment")]
    public class ChecklistForSafetyFragment : BaseFragment<ChecklistForSafetyViewModel>
    {
        /// <summary>
        /// Kept in a field so that a repeated Init can unsubscribe the previous handler instead of
        /// adding a second one.
        /// </summary>
        System.ComponentModel.PropertyChangedEventHandler _selectedChecklistHandler;

        void Init(View view)
        {
            List<View> buttons = new List<View>();
            buttons.Add(view.FindViewById(Resource.Id.btnCancel));
            buttons.Add(view.FindViewById(Resource.Id.btnSave));
            buttons.Add(view.FindViewById(Resource.Id.btnClear));
            buttons.SetButtonEffectsByFilter("#66000000");

            var spChecklists = view.FindViewById<MvxSpinner>(Resource.Id.spChecklists);
            // OnCreateView can run again for the same fragment. Without this removal, the old
            // handler, which captures the old spinner, would stay subscribed alongside the new
            // one.
            if (_selectedChecklistHandler != null)
                ViewModel.PropertyChanged -= _selectedChecklistHandler;
            _selectedChecklistHandler = (sender, e) =>
            {
                switch (e.PropertyName)
                {
                    case nameof(ViewModel.SelectedChecklist):
                        // Falls back to 0 when nothing is selected, or when the name is absent
                        // from ChecklistNames and IndexOf returns -1. Either way, the spinner
                        // shows its first entry.
                        var position = 0;
                        if (ViewModel.SelectedChecklist != null)
                        {
                            position = ViewModel.ChecklistNames.IndexOf(ViewModel.SelectedChecklist.ObjectName);
                            if (position < 0)
                                position = 0;
                        }
                        spChecklists.SetSelection(position);
                        break;
                }
            };
            ViewModel.PropertyChanged += _selectedChecklistHandler;

            // Initial sync, skipped while Checklists is still null; after that, the handler above
            // moves the spinner whenever SelectedChecklist changes.
            if (ViewModel.Checklists != null)
            {
                var position = 0;
                if (ViewModel.SelectedChecklist != null)
                {
                    position = ViewModel.ChecklistNames.IndexOf(ViewModel.SelectedChecklist.ObjectName);
                    if (position < 0)
                        position = 0;
                }
                spChecklists.SetSelection(position);
            }
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The binding context is set from the inflater before BindingInflate, so the layout's
            // bindings attach to this fragment's view model.
            this.EnsureBindingContextIsSet(inflater);
            var view = this.BindingInflate(Resource.Layout.fragment_checklist_safety, null);

            Init(view);

            return view;
        }
    }
}

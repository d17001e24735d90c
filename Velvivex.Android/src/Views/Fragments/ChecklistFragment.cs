/*
 * Backs the checklist screen by binding view_checklist to ChecklistViewModel. It keeps the
 * sp_checklists spinner in step with SelectedChecklist by looking up that checklist's ObjectName
 * in ChecklistNames. The selection is set once in Init and again on every SelectedChecklist change
 * notification. This is done through a handler stored in a field, so OnDestroyView can detach it
 * before the retained fragment builds a new view.
 */
using System;
using System.Collections.Generic;

using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Views;
using Velvivex.Android.Controls;
using Velvivex.Android.Extensions;
using Velvivex.Android.Views.Dialogs;
using Velvivex.Core;
using Velvivex.Core.Enums;
using Velvivex.Core.Models;
using Velvivex.Core.ViewModels;

using MvvmCross.Binding.BindingContext;
using MvvmCross.Core;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.ViewModels;

using AndroidX.Fragment.App;

namespace Velvivex.Android.Views.Fragments
{
    public class ChecklistFragment : BaseFragment<ChecklistViewModel>
    {
        /// <summary>
        /// Kept so that unsubscribing removes the exact delegate Init added.
        /// </summary>
        System.ComponentModel.PropertyChangedEventHandler mPropertyChangedHandler;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override global::Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            this.EnsureBindingContextIsSet(inflater);

            var view = this.BindingInflate(Resource.Layout.view_checklist, null);
            Init(view);

            return view;
        }

        private void Init(global::Android.Views.View view)
        {
            // The save, create and cancel buttons receive the common effect from
            // SetButtonEffectsByFilter.
            new List<global::Android.Views.View>()
                    {
                        view.FindViewById(Resource.Id.btnSave),
                        view.FindViewById(Resource.Id.btnCreate),
                        view.FindViewById(Resource.Id.btnCancel)
                    }
                    .SetButtonEffectsByFilter("#66000000");

            var spChecklists = view.FindViewById<MvxSpinner>(Resource.Id.sp_checklists);
            // The spinner position is synced by hand from SelectedChecklist by ObjectName. This
            // handler stays attached to the view model until this view is destroyed.
            ViewModel.PropertyChanged += mPropertyChangedHandler = (sender, e) =>
            {
                // Only this property matters here. Example: with names ["A","B","C"] and a
                // selected ObjectName of "C", the position is 2. An unknown name gives -1 and is
                // clamped to 0, and no selection also means 0.
                if (e.PropertyName == "SelectedChecklist")
                {
                    int selectedPosition = 0;
                    if (ViewModel.SelectedChecklist != null)
                    {
                        selectedPosition = ViewModel.ChecklistNames.IndexOf(ViewModel.SelectedChecklist.ObjectName);
                        if (selectedPosition < 0)
                            selectedPosition = 0;
                    }
                    spChecklists.SetSelection(selectedPosition);
                }
            };

            // Aligns the spinner with the current state when the view is built, because the
            // handler only fires on later changes. Nothing happens while Checklists is null.
            if (ViewModel.Checklists != null)
            {
                int selectedPosition = 0;
                if (ViewModel.SelectedChecklist != null)
                {
                    selectedPosition = ViewModel.ChecklistNames.IndexOf(ViewModel.SelectedChecklist.ObjectName);
                    if (selectedPosition < 0)
                        selectedPosition = 0;
                }
                spChecklists.SetSelection(selectedPosition);
            }
        }

        public override void OnDestroyView()
        {
            // The view model outlives this view, so the view's handlers go with it.
            ViewModel.PropertyChanged -= mPropertyChangedHandler;
            base.OnDestroyView();
        }
    }
}

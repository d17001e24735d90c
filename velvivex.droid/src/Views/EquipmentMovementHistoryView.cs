/*
 * Shows equipment movement history in landscape and keeps the job-type spinner in step with the
 * view model's SelectedTypeOfWork. Init subscribes to later selection changes and then applies the
 * current selection once. OnViewModelSet sets the layout and gives the view model a reference to
 * this activity, through which it can open the date picker.
 */
using Android.App;
using System;
using velvivex.core.ViewModels;
using MvvmCross.Binding.Droid.Views;

namespace velvivex.droid.Views
{
    [Activity(Theme = "@style/AppTheme", WindowSoftInputMode = Android.Views.SoftInput.StateHidden, LaunchMode = Android.Content.PM.LaunchMode.SingleTop, ScreenOrientation = Android.Content.PM.ScreenOrientation.SensorLandscape)]
    public class EquipmentMovementHistoryView : BaseView<EquipmentMovementHistoryViewModel>, IEquipmentMovementHistory
    {
        #region Init
        public void Init()
        {
            var spJobTypes = FindViewById<MvxSpinner>(Resource.Id.spJobTypes);

            // Only SelectedTypeOfWork changes are handled. A null or unlisted selection maps to
            // index 0, the first entry: with TypeOfWork [A, B], selecting B gives 1 and anything
            // else gives 0.
            ViewModel.PropertyChanged += (sender, e) =>
            {
                switch (e.PropertyName)
                {
                    case nameof(ViewModel.SelectedTypeOfWork):
                        var indexWOType = 0;
                        if (ViewModel.SelectedTypeOfWork != null)
                        {
                            indexWOType = ViewModel.TypeOfWork.IndexOf(ViewModel.SelectedTypeOfWork);
                        }
                        if (indexWOType < 0)
                        {
                            indexWOType = 0;
                        }
                        spJobTypes.SetSelection(indexWOType);
                        break;
                }
            };

            // Initial sync, since the handler fires only on later changes. It is skipped while the
            // list is still null.
            if (ViewModel.TypeOfWork != null)
            {
                var indexWOType = 0;
                if (ViewModel.SelectedTypeOfWork != null)
                {
                    indexWOType = ViewModel.TypeOfWork.IndexOf(ViewModel.SelectedTypeOfWork);
                }
                if (indexWOType < 0)
                {
                    indexWOType = 0;
                }
                spJobTypes.SetSelection(indexWOType);
            }
        }
        #endregion
        #region StateProcessObrirvation
        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            ViewModel.View = this;
            SetContentView(Resource.Layout.view_equipment_movement);
        }

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            Init();
        }
        #endregion
        /// <summary>
        /// The dialog is created on the UI thread and seeded with the given date or today, passing
        /// Month - 1 because Android months are zero-based. The action receives the picked date, or
        /// nothing is called if the action is null.
        /// </summary>
        public void ShowDatePicker(DateTime? date, Action<DateTime> action)
        {
            RunOnUiThread(() =>
            {
                var temp = date ?? DateTime.Now;
                Dialog date_dialog = new DatePickerDialog(this, (e, args) =>
                {
                    if (action != null)
                        action.Invoke(args.Date);
                }, temp.Year, temp.Month - 1, temp.Day);
                date_dialog.RequestWindowFeature(1);
                date_dialog.Show();
            });
        }
    }
}

/*
 * Landscape MvvmCross screen for equipment movement history that keeps the job-type spinner
 * matched to the view model's selected type of work and opens a date picker on request. During
 * base.OnCreate, OnViewModelSet registers this screen as ViewModel.View and inflates the layout.
 * Init then runs, syncs the spinner once and subscribes to later selection changes.
 */
using System;
using Android.App;
using Android.Content.PM;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.ViewModels;
using Velvivex.Core.ViewModels;
using MvvmCross.Platforms.Android.Views;
using Android.Content;
using Velvivex.Core;
using Android.Views;
using Android.Widget;

namespace Velvivex.Android.Views
{
    [Activity(Theme = "@style/AppTheme", LaunchMode = LaunchMode.SingleTop, ScreenOrientation = ScreenOrientation.SensorLandscape, WindowSoftInputMode = SoftInput.StateHidden)]
    public class EquipmentMovementHistoryView : BaseView<EquipmentMovementHistoryViewModel>, IEquipmentMovementHistory
    {
        public void Init()
        {
            var spJobTypes = FindViewById<MvxSpinner>(Resource.Id.sJobTypes);
            // Fires on every view model property change but acts only on SelectedTypeOfWork. A
            // null selection, or one missing from TypeOfWork where IndexOf gives -1, falls back to
            // position 0, the first item.
            ViewModel.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(ViewModel.SelectedTypeOfWork))
                {
                    var index = 0;
                    if (ViewModel.SelectedTypeOfWork != null)
                        index = ViewModel.TypeOfWork.IndexOf(ViewModel.SelectedTypeOfWork);
                    if (index < 0) index = 0;
                    spJobTypes.SetSelection(index);
                }
            };

            // The first sync is skipped while TypeOfWork is null, because IndexOf cannot be called
            // on a missing list.
            if (ViewModel.TypeOfWork != null)
            {
                var index = 0;
                if (ViewModel.SelectedTypeOfWork != null)
                    index = ViewModel.TypeOfWork.IndexOf(ViewModel.SelectedTypeOfWork);
                if (index < 0) index = 0;
                spJobTypes.SetSelection(index);
            }
        }

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            ViewModel.View = this;
            SetContentView(Resource.Layout.activity_equipment_movement_history);
        }

        protected override void OnCreate(global::Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            Init();
        }
        /// <summary>
        /// A null date opens the dialog on today. DatePickerDialog counts months from zero, so
        /// month 3 is passed as 2, while args.Date comes back as a normal DateTime for the
        /// callback.
        /// </summary>
        public void ShowDatePicker(DateTime? date, Action<DateTime> action)
        {
            RunOnUiThread(() =>
            {
                var time = date ?? DateTime.Now;
                var dialog = new DatePickerDialog(this, (e, args) =>
                {
                    action?.Invoke(args.Date);
                }, time.Year, time.Month - 1, time.Day);
                // Drops the dialog's title bar so only the calendar is shown.
                dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
                dialog.Show();
            });
        }
    }
}

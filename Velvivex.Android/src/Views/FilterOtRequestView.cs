/*
 * Portrait MvvmCross filter screen for OT requests that keeps three spinners, job type, OT type
 * and reason, matched to the view model's selected texts. Each spinner's position is found by
 * looking up the selected text in its list, with no fallback for a null selection. Init first
 * gives the save container its button effect. It then sets each spinner once and follows later
 * changes through one PropertyChanged handler.
 */
using System;
using Android.App;
using Android.Content.PM;
using MvvmCross.ViewModels;
using Velvivex.Core.ViewModels;
using MvvmCross.Platforms.Android.Views;
using Android.Views;
using Android.Widget;
using MvvmCross.Platforms.Android.Binding.Views;
using Velvivex.Android.Extensions;

namespace Velvivex.Android.Views
{
    [Activity(Theme = "@style/AppTheme", LaunchMode = LaunchMode.SingleTop, ScreenOrientation = ScreenOrientation.SensorPortrait, WindowSoftInputMode = SoftInput.StateHidden)]
    public class FilterOtRequestView : BaseView<FilterOtRequestViewModel>, IFilterOtRequestView
    {
        public void Init()
        {
            // The save container is only looked up to apply the SetButtonEffectByFilter extension
            // and is not kept in a field.
            FindViewById<LinearLayout>(Resource.Id.llSave).SetButtonEffectByFilter();
            var spJobTypes = FindViewById<MvxSpinner>(Resource.Id.sJobTypes);
            var spOTTypes = FindViewById<MvxSpinner>(Resource.Id.sOTTypes);
            var spReasons = FindViewById<MvxSpinner>(Resource.Id.sReasons);

            // The selected values are strings, so each spinner moves to the position of that text
            // in its list.
            ViewModel.PropertyChanged += (sender, e) =>
                {
                    // SeletedJobTypeText is matched by nameof, so renaming the property on the
                    // view model keeps this check in step.
                    if (e.PropertyName == nameof(ViewModel.SeletedJobTypeText))
                    {
                        var index = ViewModel.JobTypes.IndexOf(ViewModel.SeletedJobTypeText);
                        spJobTypes.SetSelection(index);
                    }
                    else if (e.PropertyName == nameof(ViewModel.SelectedOTTypeText))
                    {
                        // OT type text is looked up in OTTypes.
                        var index = ViewModel.OTTypes.IndexOf(ViewModel.SelectedOTTypeText);
                        spOTTypes.SetSelection(index);
                    }
                    else if (e.PropertyName == nameof(ViewModel.SelectedReasonText))
                    {
                        // Reason text is looked up in Reasons.
                        var index = ViewModel.Reasons.IndexOf(ViewModel.SelectedReasonText);
                        spReasons.SetSelection(index);
                    }
                };

            // The first sync runs only for lists that already exist when the screen is created;
            // the later ones come from the handler above.
            if (ViewModel.JobTypes != null)
            {
                var index = ViewModel.JobTypes.IndexOf(ViewModel.SeletedJobTypeText);
                spJobTypes.SetSelection(index);
            }

            if (ViewModel.OTTypes != null)
            {
                var index = ViewModel.OTTypes.IndexOf(ViewModel.SelectedOTTypeText);
                spOTTypes.SetSelection(index);
            }

            if (ViewModel.Reasons != null)
            {
                var index = ViewModel.Reasons.IndexOf(ViewModel.SelectedReasonText);
                spReasons.SetSelection(index);
            }
        }

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            // Registering this screen lets the view model call ShowDatePicker.
            ViewModel.View = this;
            SetContentView(Resource.Layout.activity_filter_ot_request);
        }

        protected override void OnCreate(global::Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            Init();
        }
        /// <summary>
        /// A null date opens the dialog on today. The month is passed zero-based, so month 6
        /// becomes 5.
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
                // Drops the title bar so only the picker is shown.
                dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
                dialog.Show();
            });
        }
    }
}

/*
 * Portrait MvvmCross filter screen for claims that gives the save container its button effect and
 * opens date pickers for the view model. OnViewModelSet registers the screen and inflates the
 * layout during base.OnCreate. Init then finds llSave.
 */
using System;
using Android.App;
using Android.Content.PM;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.ViewModels;
using Velvivex.Core.ViewModels;
using MvvmCross.Platforms.Android.Views;
using Android.Views;
using Android.Widget;
using Velvivex.Android.Extensions;

namespace Velvivex.Android.Views
{
    [Activity(Theme = "@style/AppTheme", LaunchMode = LaunchMode.SingleTop, ScreenOrientation = ScreenOrientation.SensorPortrait, WindowSoftInputMode = SoftInput.StateHidden)]
    public class FilterClaimView : BaseView<FilterClaimViewModel>, IFilterClaimView
    {
        private LinearLayout llSave;
        public void Init()
        {
            llSave = FindViewById<LinearLayout>(Resource.Id.llSave);
            // Passes the save container to the SetButtonEffectByFilter extension, so it must run
            // after the layout is inflated.
            llSave.SetButtonEffectByFilter();
        }

        /// <summary>
        /// Setting ViewModel.View lets the view model call ShowDatePicker on this screen.
        /// </summary>
        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            ViewModel.View = this;
            SetContentView(Resource.Layout.activity_filter_claim);
        }

        protected override void OnCreate(global::Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            Init();
        }
        /// <summary>
        /// A null date opens the dialog on today. The month is shifted down by one because the
        /// dialog counts months from zero, so month 1 becomes 0.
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
                dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
                dialog.Show();
            });
        }
    }
}

/*
 * Android activity bound to FilterClaimViewModel. It registers itself as the view model's View,
 * inflates its layout and applies a button effect to the save container. On request it shows a
 * date picker and passes the chosen date back through a callback.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using velvivex.core.ViewModels;
using Android.Content;
using View = Android.Views.View;
using BelmeTra.Droid;
using HockeyApp.Android;
using MvvmCross.Core.Platform;
using velvivex.droid.Extensions;
using Android.Views;

namespace velvivex.droid.Views
{
    [Activity(
        Theme = "@style/AppTheme",
        LaunchMode = Android.Content.PM.LaunchMode.SingleTask,
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait,
        WindowSoftInputMode = SoftInput.StateHidden)]
    public class FilterClaimView : BaseView<FilterClaimViewModel>, IFilterClaimView
    {
        LinearLayout llSave;
        public void Init()
        {
            // FindViewById only finds the control once the layout from OnViewModelSet is set, so
            // Init has to run after base.OnCreate.
            llSave = FindViewById<LinearLayout>(Resource.Id.llSave);
            llSave.SetButtonEffectByFilter();
        }

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            ViewModel.View = this;
            SetContentView(Resource.Layout.FilterClaimView);
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Init();
        }

        public void ShowDatePicker(DateTime? date, Action<DateTime> action)
        {
            RunOnUiThread(() =>
            {
                // With no date given, the picker opens on the current date.
                DateTime temp = date ?? DateTime.Now;
                // DatePickerDialog months are zero-based, hence Month - 1: a date in March (Month
                // 3) opens the picker at month index 2, while args.Date comes back as an ordinary
                // DateTime.
                var dateDialog = new DatePickerDialog(this, (sender, args) =>
                {
                    // With a null callback the selected date is ignored.
                    if (action != null)
                    {
                        action(args.Date);
                    }
                }, temp.Year, temp.Month - 1, temp.Day);
                dateDialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
                dateDialog.Show();
            });
        }
    }
}

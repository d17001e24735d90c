/*
 * Runs the overtime request screen: it adds press effects to seven buttons, keeps three spinners
 * in step with the view model's selections, and opens a date picker followed by a time picker.
 * OnViewModelSet links the view model to this activity and loads the layout. OnCreate then calls
 * Init, which finds its controls in that layout. Selections flow one way here, from the view model
 * to the spinners, by spinner position. The view model reaches ShowDateTimePicker through
 * ICreateOTRequestView and receives the chosen DateTime through a callback.
 */
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using velvivex.core.Models.Results;
using velvivex.core.ViewModels;
using System;
using BelmeTra.Droid;
using MvvmCross.Binding.Droid.BindingContext;
using System.ComponentModel;
using HockeyApp.Android;
using MvvmCross.Binding.Droid.Views;
using velvivex.droid.Extensions;
using Android.Views;
using Android.Content.Res;

namespace velvivex.droid.Views
{
    /// <summary>
    /// SingleTask reuses a running instance instead of stacking a new one, and StateHidden keeps
    /// the keyboard closed when the screen opens.
    /// </summary>
    [Activity(
        Theme = "@style/AppTheme",
        LaunchMode = Android.Content.PM.LaunchMode.SingleTask,
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait,
        WindowSoftInputMode = SoftInput.StateHidden)]
    public class CreateOTRequestView : BaseView<CreateOTRequestViewModel>, ICreateOTRequestView
    {
        /// <summary>
        /// Finds its controls in the layout loaded by OnViewModelSet, so it must run after
        /// SetContentView.
        /// </summary>
        public void Init()
        {
            var allBtns = new List<View>();
            allBtns.Add(FindViewById(Resource.Id.btnBack));
            allBtns.Add(FindViewById(Resource.Id.btnSelectAssetCallback));
            allBtns.Add(FindViewById(Resource.Id.btnSelectContact));
            allBtns.Add(FindViewById(Resource.Id.btnSelectStartDate));
            allBtns.Add(FindViewById(Resource.Id.btnSelectEndDate));
            allBtns.Add(FindViewById(Resource.Id.btnClose));
            allBtns.Add(FindViewById(Resource.Id.btnConfirm));
            // No filter colour is passed here, unlike the fragments, so the extension's default
            // filter applies.
            allBtns.SetButtonEffectsByFilter();

            var spJobTypes = FindViewById<MvxSpinner>(Resource.Id.spJobTypes);
            var spOTTypes = FindViewById<MvxSpinner>(Resource.Id.spOTTypes);
            var spReasons = FindViewById<MvxSpinner>(Resource.Id.spReasons);

            // The handler reacts only to the three property names below and ignores every other
            // change.
            ViewModel.PropertyChanged += new PropertyChangedEventHandler((sender, e) =>
            {
                switch(e.PropertyName)
                {
                    case "SelectedJobType":
                        // With no selection, or a name missing from JobTypes, the spinner falls
                        // back to index 0 or gets -1 from IndexOf.
                        int jobTypeIndex = 0;
                        if (ViewModel.SelectedJobType != null){
                            // JobTypes holds names, so the match is by ObjectName; for example,
                            // ["A","B"] with a selected "B" gives 1.
                            jobTypeIndex = ViewModel.JobTypes.IndexOf(ViewModel.SelectedJobType.ObjectName);
                        }
                        spJobTypes.SetSelection(jobTypeIndex);
                        break;
                    case "SelectedOTType":
                        // Unlike the other two spinners, SelectedOTType is already a spinner
                        // position, not an object.
                        int otTypeIndex = ViewModel.SelectedOTType;
                        // A negative SelectedOTType means nothing is chosen and maps to the first
                        // entry.
                        if (otTypeIndex < 0){
                            otTypeIndex = 0;
                        }
                        spOTTypes.SetSelection(otTypeIndex);
                        break;
                    // The case string must match the view model's property name exactly, spelling
                    // included.
                    case "SeletedReason":
                        int reasonIndex = 0;
                        if (ViewModel.SeletedReason != null){
                            reasonIndex = ViewModel.Reasons.IndexOf(ViewModel.SeletedReason.ObjectName);
                        }
                        spReasons.SetSelection(reasonIndex);
                        break;
                }
            });
            // This sets the starting selections once, for values already loaded before the handler
            // above was attached.
            if (ViewModel.JobTypes != null)
            {
                int jobTypeIndex = 0;
                if (ViewModel.SelectedJobType != null){
                    jobTypeIndex = ViewModel.JobTypes.IndexOf(ViewModel.SelectedJobType.ObjectName);
                }
                spJobTypes.SetSelection(jobTypeIndex);
            }
            if (ViewModel.OTTypes != null)
            {
                // Same clamp as the handler: -1 becomes 0, and 2 stays 2.
                spOTTypes.SetSelection(Math.Max(ViewModel.SelectedOTType, 0));
            }
            if(ViewModel.Reasons != null)
            {
                int reasonIndex = 0;
                if (ViewModel.SeletedReason != null){
                    reasonIndex = ViewModel.Reasons.IndexOf(ViewModel.SeletedReason.ObjectName);
                }
                spReasons.SetSelection(reasonIndex);
            }
        }

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            // Set before the layout loads, so the view model can call back into this activity
            // through ICreateOTRequestView.
            ViewModel.View = this;
            SetContentView(Resource.Layout.CreateOTRequestView);
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Init();
        }

        /// <summary>
        /// The result is built in two steps, a date and then a time, with seconds always 0.
        /// Cancelling either dialog means action is never called.
        /// </summary>
        public void ShowDateTimePicker(DateTime? datetime, Action<DateTime> action)
        {
            RunOnUiThread(() =>
            {
                // Guards against the date callback firing more than once, which would open a
                // second time picker.
                bool shownTimePicker = false;
                // With no starting value the pickers open on the current date and time.
                DateTime temp = datetime ?? DateTime.Now;
                

                // The dialog opens on temp, with the month passed zero-based.
                Dialog date = new DatePickerDialog(this, (e, args) =>
                {
                    if (shownTimePicker)
                        return;
                    shownTimePicker = true;
                    
                    // The dialog displays 12-hour time, but HourOfDay is still 0–23, so 2 PM
                    // arrives as 14.
                    Dialog time = new TimePickerDialog(this, (e1, args1) =>
                    {
                        if (action != null) { 
                            // The try covers both the DateTime construction and the call to
                            // action, so an exception from either one is dropped without reaching
                            // the caller.
                            try
                            {
                                // DatePickerDialog months are zero-based, so one is added back;
                                // for example, 0 becomes January.
                                action(new DateTime(args.Year, args.Month + 1, args.DayOfMonth, args1.HourOfDay, args1.Minute, 0));
                            }
                            catch(Exception)
                            {

                            }
                        }
                    }, /* hour initially */ temp.Hour, /* minute initially */ temp.Minute, /* is12HourView */ true);
                    // Android requires window features to be requested before the dialog is shown.
                    time.RequestWindowFeature((int)WindowFeatures.NoTitle);
                    time.Show();

                }, /* year initially */ temp.Year, /* monthOfYear initially - zero based*/ temp.Month - 1, /* dayOfMonth initially */ temp.Day);

                date.RequestWindowFeature((int)WindowFeatures.NoTitle);
                date.Show();
            });

        }
    }
}

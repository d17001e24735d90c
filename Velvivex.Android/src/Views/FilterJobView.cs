/*
 * Portrait MvvmCross job filter screen that keeps six spinners matched to the view model's
 * selections: route, type of work, type of service, type of problem, cause of problem and
 * resolution. Each spinner pairs with one list and one selected item on the view model. Init sets
 * every spinner once from the current values and then follows changes through one PropertyChanged
 * handler. The layout and the ViewModel.View link are set in OnViewModelSet, which runs inside
 * base.OnCreate before Init.
 */
using Android.App;
using Android.Content.PM;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.ViewModels;
using Velvivex.Core.ViewModels;
using MvvmCross.Platforms.Android.Views;
using System;
using Android.Views;
using Android.Widget;
using Velvivex.Android.Extensions;

namespace Velvivex.Android.Views
{
    [Activity(Theme = "@style/AppTheme", LaunchMode = LaunchMode.SingleTop, ScreenOrientation = ScreenOrientation.SensorPortrait, WindowSoftInputMode = SoftInput.StateHidden)]
    public class FilterJobView : BaseView<FilterJobViewModel>, IFilterJobView
    {
        public void Init()
        { 
            // The spinner ids come from activity_filter_job, so Init must run after that layout is
            // inflated.
            var spRoutes = FindViewById<MvxSpinner>(Resource.Id.sRoute);
            var spTypesOfWork = FindViewById<MvxSpinner>(Resource.Id.sJobTypes);
            var spTypesOfService = FindViewById<MvxSpinner>(Resource.Id.sTypesOfService);
            var spTypesOfProblem = FindViewById<MvxSpinner>(Resource.Id.sTypesOfProblem);
            var spCausesOfProblem = FindViewById<MvxSpinner>(Resource.Id.sCausesOfProblem);
            var spResolutions = FindViewById<MvxSpinner>(Resource.Id.sResolutions);
            
            // One handler serves all six spinners; each branch matches a selected-item property
            // name and moves only its own spinner.
            ViewModel.PropertyChanged += (sender, e) =>
                {
                    if (e.PropertyName == nameof(ViewModel.SelectedRoute))
                    {
                        // A null route moves the spinner to position 0; otherwise the route's
                        // position in Routes is used.
                        var index = 0;
                        if (ViewModel.SelectedRoute != null)
                            index = ViewModel.Routes.IndexOf(ViewModel.SelectedRoute);
                        spRoutes.SetSelection(index);
                    }
                    else if (e.PropertyName == nameof(ViewModel.SelectedTypeOfWork))
                    {
                        // Same rule for type of work: null selects the first entry, otherwise its
                        // position in TypeOfWork.
                        var index = 0;
                        if (ViewModel.SelectedTypeOfWork != null)
                            index = ViewModel.TypeOfWork.IndexOf(ViewModel.SelectedTypeOfWork);
                        spTypesOfWork.SetSelection(index);
                    }
                    else if (e.PropertyName == nameof(ViewModel.SelectedTypeOfService))
                    {
                        // Type of service is looked up in TypeOfServices, and null selects
                        // position 0.
                        var index = 0;
                        if (ViewModel.SelectedTypeOfService != null)
                            index = ViewModel.TypeOfServices.IndexOf(ViewModel.SelectedTypeOfService);
                        spTypesOfService.SetSelection(index);
                    }
                    else if (e.PropertyName == nameof(ViewModel.SelectedTypeOfProblem))
                    {
                        // Type of problem is looked up in TypeOfProblem, and null selects position
                        // 0.
                        var index = 0;
                        if (ViewModel.SelectedTypeOfProblem != null)
                            index = ViewModel.TypeOfProblem.IndexOf(ViewModel.SelectedTypeOfProblem);
                        spTypesOfProblem.SetSelection(index);
                    }
                    else if (e.PropertyName == nameof(ViewModel.SelectedCauseOfProblem))
                    {
                        // Cause of problem is looked up in CausesOfProblem, and null selects
                        // position 0.
                        var index = 0;
                        if (ViewModel.SelectedCauseOfProblem != null)
                            index = ViewModel.CausesOfProblem.IndexOf(ViewModel.SelectedCauseOfProblem);
                        spCausesOfProblem.SetSelection(index);
                    }
                    else if (e.PropertyName == nameof(ViewModel.SelectedResolution))
                    {
                        // Resolution is looked up in Resolutions, and null selects position 0.
                        var index = 0;
                        if (ViewModel.SelectedResolution != null)
                            index = ViewModel.Resolutions.IndexOf(ViewModel.SelectedResolution);
                        spResolutions.SetSelection(index);
                    }
                };
            
            // The handler only reacts to later changes, so these blocks set each spinner from
            // values already on the view model; each block is skipped while its list is null.
            if (ViewModel.Routes != null)
            {
                var index = 0;
                if (ViewModel.SelectedRoute != null)
                    index = ViewModel.Routes.IndexOf(ViewModel.SelectedRoute);
                spRoutes.SetSelection(index);
            }

            // Type of work uses the same initial rule, with null giving position 0.
            if (ViewModel.TypeOfWork != null)
            {
                var index = 0;
                if (ViewModel.SelectedTypeOfWork != null)
                    index = ViewModel.TypeOfWork.IndexOf(ViewModel.SelectedTypeOfWork);
                spTypesOfWork.SetSelection(index);
            }

            // Type of service uses the same initial rule against TypeOfServices.
            if (ViewModel.TypeOfServices != null)
            {
                var index = 0;
                if (ViewModel.SelectedTypeOfService != null)
                    index = ViewModel.TypeOfServices.IndexOf(ViewModel.SelectedTypeOfService);
                spTypesOfService.SetSelection(index);
            }

            // Type of problem uses the same initial rule against TypeOfProblem.
            if (ViewModel.TypeOfProblem != null)
            {
                var index = 0;
                if (ViewModel.SelectedTypeOfProblem != null)
                    index = ViewModel.TypeOfProblem.IndexOf(ViewModel.SelectedTypeOfProblem);
                spTypesOfProblem.SetSelection(index);
            }

            // Cause of problem uses the same initial rule against CausesOfProblem.
            if (ViewModel.CausesOfProblem != null)
            {
                var index = 0;
                if (ViewModel.SelectedCauseOfProblem != null)
                    index = ViewModel.CausesOfProblem.IndexOf(ViewModel.SelectedCauseOfProblem);
                spCausesOfProblem.SetSelection(index);
            }

            // Resolution uses the same initial rule against Resolutions.
            if (ViewModel.Resolutions != null)
            {
                var index = 0;
                if (ViewModel.SelectedResolution != null)
                    index = ViewModel.Resolutions.IndexOf(ViewModel.SelectedResolution);
                spResolutions.SetSelection(index);
            }
        }

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            // Registering this screen lets the view model call ShowDatePicker.
            ViewModel.View = this;
            SetContentView(Resource.Layout.activity_filter_job);
        }

        protected override void OnCreate(global::Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            Init();
        }
        /// <summary>
        /// A null date opens the dialog on today. The dialog counts months from zero, hence Month -
        /// 1, so month 12 is passed as 11.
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

/*
 * Shows the add-claim-item screen and keeps its four spinners in step with the selections held by
 * the view model. Init runs once from OnCreate. It gives the save button a press effect, looks up
 * the spinners and subscribes to the view model's property changes, so that each later selection
 * change moves the matching spinner. It then applies the current selections once. The activity
 * also gives the view model a reference to itself, and it offers a date-then-time picker that
 * reports the chosen moment through a callback.
 */
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using velvivex.core.Helpers;
using velvivex.core.ViewModels;
using velvivex.droid.Extensions;
using MvvmCross.Binding.Droid.Views;
using System;

namespace velvivex.droid.Views
{
    [Activity(Theme = "@style/AppTheme", WindowSoftInputMode = Android.Views.SoftInput.StateHidden, LaunchMode = Android.Content.PM.LaunchMode.SingleTop, ScreenOrientation = Android.Content.PM.ScreenOrientation.SensorPortrait)]
    public class AddClaimItemView : BaseView<AddClaimItemViewModel>, IAddClaimItemView
    {
        #region Init
        /// <summary>
        /// Runs from OnCreate after base.OnCreate. Every widget here is found by id, so the layout
        /// set in OnViewModelSet must already be in place.
        /// </summary>
        public void Init()
        {
            List<View> buttons = new List<View>();
            buttons.Add(FindViewById(Resource.Id.btnSave));

            buttons.SetButtonEffectsByFilter("#66000000");

            var spClaimTypes = FindViewById<MvxSpinner>(Resource.Id.spClaimTypes);
            var spTransportTypes = FindViewById<MvxSpinner>(Resource.Id.spTransportTypes);
            var spAllowanceTypes = FindViewById<MvxSpinner>(Resource.Id.spAllowanceTypes);
            var spOTRequests = FindViewById<MvxSpinner>(Resource.Id.spOTRequests);

            // The handler keeps the spinner references found above and stays attached while the
            // view model lives. It reacts only to the four selection properties and ignores every
            // other property name.
            ViewModel.PropertyChanged += (sender, e) =>
            {
                switch (e.PropertyName)
                {
                    case nameof(ViewModel.SelectedClaimType):
                        // The claim type index goes to the spinner exactly as IndexOf returns it.
                        // It has no null check or fallback to zero, unlike the three cases below.
                        var indexclaimType = ViewModel.ClaimTypes.IndexOf(ViewModel.SelectedClaimType);
                        spClaimTypes.SetSelection(indexclaimType);
                        break;
                    case nameof(ViewModel.SelectedTransportType):
                        // A null or unlisted selection falls back to index 0, the first entry.
                        // With TransportTypes [A, B, C], selecting C gives 2, while null or an
                        // item not in the list gives 0.
                        var indexTransportType = 0;
                        if (ViewModel.SelectedTransportType != null)
                        {
                            indexTransportType = ViewModel.TransportTypes.IndexOf(ViewModel.SelectedTransportType);
                        }
                        if (indexTransportType < 0)
                        {
                            indexTransportType = 0;
                        }
                        spTransportTypes.SetSelection(indexTransportType);
                        break;
                    case nameof(ViewModel.SelectedAllowanceType):
                        var indexAllowanceType = 0;
                        if (ViewModel.SelectedAllowanceType != null)
                        {
                            indexAllowanceType = ViewModel.AllowanceType.IndexOf(ViewModel.SelectedAllowanceType);
                        }
                        if (indexAllowanceType < 0)
                        {
                            indexAllowanceType = 0;
                        }
                        spAllowanceTypes.SetSelection(indexAllowanceType);
                        break;
                    case nameof(ViewModel.SelectedOTRequest):
                        var indexOTRequest = 0;
                        if (ViewModel.SelectedOTRequest != null)
                        {
                            // OT requests are located by the selected request's ObjectNumber
                            // within OTRequestNames, not by the request object itself.
                            indexOTRequest = ViewModel.OTRequestNames.IndexOf(ViewModel.SelectedOTRequest.ObjectNumber);
                        }
                        if (indexOTRequest < 0)
                        {
                            indexOTRequest = 0;
                        }
                        spOTRequests.SetSelection(indexOTRequest);
                        break;
                    default:
                        break;
                }
            };

            // The handler above fires only on later changes, so the current selections are pushed
            // to the spinners once here. Any list that is still null is skipped.
            if (ViewModel.ClaimTypes != null)
            {
                var indexclaimType = ViewModel.ClaimTypes.IndexOf(ViewModel.SelectedClaimType);
                spClaimTypes.SetSelection(indexclaimType);
            }

            if (ViewModel.TransportTypes != null)
            {
                var indexTransportType = 0;
                if (ViewModel.SelectedTransportType != null)
                {
                    indexTransportType = ViewModel.TransportTypes.IndexOf(ViewModel.SelectedTransportType);
                }
                if (indexTransportType < 0)
                {
                    indexTransportType = 0;
                }
                spTransportTypes.SetSelection(indexTransportType);
            }

            if (ViewModel.AllowanceType != null)
            {
                var indexAllowanceType = 0;
                if (ViewModel.SelectedAllowanceType != null)
                {
                    indexAllowanceType = ViewModel.AllowanceType.IndexOf(ViewModel.SelectedAllowanceType);
                }
                if (indexAllowanceType < 0)
                {
                    indexAllowanceType = 0;
                }
                spAllowanceTypes.SetSelection(indexAllowanceType);
            }

            if (ViewModel.OTRequestNames != null)
            {
                var indexOTRequest = 0;
                if (ViewModel.SelectedOTRequest != null)
                {
                    indexOTRequest = ViewModel.OTRequestNames.IndexOf(ViewModel.SelectedOTRequest.ObjectNumber);
                }
                spOTRequests.SetSelection(indexOTRequest);
            }

        }
        #endregion
        #region StateProcessObrirvation
        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            SetContentView(Resource.Layout.view_add_claim_item);
            // Gives the view model a reference back to this activity, through which it can reach
            // view methods such as the date-time picker.
            ViewModel.View = this;
        }

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            Init();
        }
        #endregion
        public void ShowDateTimePicker(DateTime? datetime, Action<DateTime> action)
        {
            // The dialogs are built inside RunOnUiThread, so callers may request the picker from
            // any thread.
            RunOnUiThread(() =>
            {
                // Guards the date callback so that at most one time picker opens per date dialog,
                // even if the date-set event fires again.
                var shownTimePicker = false;
                // With no starting value, both dialogs open at the current date and time.
                var temp = datetime ?? DateTime.Now;
                Dialog date_dialog = new DatePickerDialog(this, (e, args) =>
                {
                    if (shownTimePicker) return;
                    shownTimePicker = true;
                    // The time dialog opens in 24-hour mode at the seed's hour and minute.
                    Dialog time_dialog = new TimePickerDialog(this, (e1, args1) =>
                    {
                        if (action != null)
                            try
                            {
                                // Android months are zero-based, hence Month - 1 when seeding and
                                // + 1 here. Picking 5 March at 14:07 gives args.Month 2 and
                                // produces 5 March 14:07:00, with seconds always zero. Any
                                // exception from building the value or from the callback is
                                // swallowed.
                                action.Invoke(new DateTime(args.Year, args.Month + 1, args.DayOfMonth, args1.HourOfDay, args1.Minute, 0));
                            }
                            catch (Exception)
                            {

                            }
                    }, temp.Hour, temp.Minute, true);
                    time_dialog.RequestWindowFeature(1);
                    time_dialog.Show();
                }, temp.Year, temp.Month - 1, temp.Day);
                date_dialog.RequestWindowFeature(1);
                date_dialog.Show();
            });
        }
    }
}

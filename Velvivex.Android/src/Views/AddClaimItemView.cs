/*
 * Activity for adding a claim item that keeps four spinners (claim type, transport type, allowance
 * type and OT request) set to the view model's selected values. OnViewModelSet inflates the layout
 * and gives the view model a reference to this activity. OnCreate then calls Init, which sets each
 * spinner's starting position and subscribes to PropertyChanged so a spinner moves whenever its
 * selected property changes. ShowDateTimePicker lets the view model ask for a date and then a time
 * in two dialogs and receive the combined value through a callback.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using MvvmCross.Platforms.Android.Binding.Views;
using System.Collections.Generic;
using Velvivex.Core.ViewModels;
using System;
using Android.Widget;
using Velvivex.Android.Extensions;

namespace Velvivex.Android.Views
{
    [Activity(Theme = "@style/AppTheme"
                , ScreenOrientation = ScreenOrientation.SensorPortrait
                , LaunchMode = LaunchMode.SingleTop
                , WindowSoftInputMode = SoftInput.StateHidden
                )]
    public class AddClaimItemView : BaseView<AddClaimItemViewModel>, IAddClaimItemView
    {
        /// <summary>
        /// Relies on the layout already being set by OnViewModelSet during base.OnCreate; without
        /// it the FindViewById lookups would return null.
        /// </summary>
        public void Init()
        {
            var buttons = new List<View>
            {
                FindViewById(Resource.Id.btnCancel)
            };
            // Applies the extension's button press effect to the cancel button with the given
            // filter colour.
            buttons.SetButtonEffectsByFilter("#66000000");

            var spClaimTypes = FindViewById<MvxSpinner>(Resource.Id.spClaimTypes);
            var spTransportTypes = FindViewById<MvxSpinner>(Resource.Id.spTransportTypes);
            var spAllowanceTypes = FindViewById<MvxSpinner>(Resource.Id.spAllowanceTypes);
            var spOTRequests = FindViewById<MvxSpinner>(Resource.Id.spOTRequests);
            // The handler stays subscribed for the activity's lifetime and only moves spinners; it
            // never reads spinner selections back into the view model.
            ViewModel.PropertyChanged += (sender, e) =>
            {
                int selectedIndex;
                switch (e.PropertyName)
                {
                    case nameof(ViewModel.SelectedClaimType):
                        selectedIndex = ViewModel.ClaimTypes.IndexOf(ViewModel.SelectedClaimType);
                        spClaimTypes.SetSelection(selectedIndex);
                        break;
                    case nameof(ViewModel.SelectedTransportType):
                        // Falls back to position 0 when nothing is selected or the value is not in
                        // the list; for example, a selected transport type missing from
                        // TransportTypes gives IndexOf -1, which becomes 0.
                        selectedIndex = 0;
                        if (ViewModel.SelectedTransportType != null)
                        {
                            selectedIndex = ViewModel.TransportTypes.IndexOf(ViewModel.SelectedTransportType);
                        }
                        if (selectedIndex < 0)
                        {
                            selectedIndex = 0;
                        }
                        spTransportTypes.SetSelection(selectedIndex);
                        break;
                    case nameof(ViewModel.SelectedAllowanceType):
                        selectedIndex = 0;
                        if (ViewModel.SelectedAllowanceType != null)
                        {
                            selectedIndex = ViewModel.AllowanceType.IndexOf(ViewModel.SelectedAllowanceType);
                        }
                        if (selectedIndex < 0)
                        {
                            selectedIndex = 0;
                        }
                        spAllowanceTypes.SetSelection(selectedIndex);
                        break;
                    case nameof(ViewModel.SelectedOTRequest):
                        selectedIndex = 0;
                        if (ViewModel.SelectedOTRequest != null)
                        {
                            // OT requests are matched by ObjectNumber against OTRequestNames, not
                            // by object, so that list has to hold the requests' object numbers in
                            // spinner order.
                            selectedIndex = ViewModel.OTRequestNames.IndexOf(ViewModel.SelectedOTRequest.ObjectNumber);
                        }
                        if (selectedIndex < 0)
                        {
                            selectedIndex = 0;
                        }
                        spOTRequests.SetSelection(selectedIndex);
                        break;
                }
            };

            // Starting positions are set only for lists that already exist; a spinner whose list
            // is still null is positioned later by the PropertyChanged handler when its selection
            // changes.
            if (ViewModel.ClaimTypes != null)
            {
                int selectedIndex = ViewModel.ClaimTypes.IndexOf(ViewModel.SelectedClaimType);
                spClaimTypes.SetSelection(selectedIndex);
            }

            if (ViewModel.TransportTypes != null)
            {
                int selectedIndex = 0;
                if (ViewModel.SelectedTransportType != null)
                {
                    selectedIndex = ViewModel.TransportTypes.IndexOf(ViewModel.SelectedTransportType);
                }
                if (selectedIndex < 0)
                {
                    selectedIndex = 0;
                }
                spTransportTypes.SetSelection(selectedIndex);
            }

            if (ViewModel.AllowanceType != null)
            {
                int selectedIndex = 0;
                if (ViewModel.SelectedAllowanceType != null)
                {
                    selectedIndex = ViewModel.AllowanceType.IndexOf(ViewModel.SelectedAllowanceType);
                }
                if (selectedIndex < 0)
                {
                    selectedIndex = 0;
                }
                spAllowanceTypes.SetSelection(selectedIndex);
            }

            if (ViewModel.OTRequestNames != null)
            {
                int selectedIndex = 0;
                if (ViewModel.SelectedOTRequest != null)
                {
                    selectedIndex = ViewModel.OTRequestNames.IndexOf(ViewModel.SelectedOTRequest.ObjectNumber);
                }
                spOTRequests.SetSelection(selectedIndex);
            }
        }

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            // The layout has to be set here, before Init in OnCreate looks up its views; the View
            // assignment that follows lets the view model call ShowDateTimePicker through
            // IAddClaimItemView.
            SetContentView(Resource.Layout.add_claim_item_view);
            ((AddClaimItemViewModel)ViewModel).View = this;

        }
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Init();
        }



        /// <summary>
        /// Both dialogs run on the UI thread, and the callback receives the chosen date and time
        /// with seconds set to zero.
        /// </summary>
        public void ShowDateTimePicker(DateTime? datetime, Action<DateTime> action)
        {
            RunOnUiThread(() =>
            {
                // Guards the date callback so that a second firing cannot open a second time
                // dialog.
                bool shownTimePicker = false;
                // With no starting value, both dialogs open at the current date and time.
                DateTime temp = datetime ?? DateTime.Now;
                // The Android date picker counts months from 0, so the starting month is passed as
                // Month - 1; for example, March (3) becomes 2.
                DatePickerDialog datePickerDialog = new DatePickerDialog(this,
                    (e, args) =>
                    {
                        if (shownTimePicker)
                        {
                            return;
                        }
                        shownTimePicker = true;

                        TimePickerDialog timePickerDialog = new TimePickerDialog(this,
                            (e1, args1) =>
                            {
                                if (action != null)
                                {
                                    try
                                    {
                                        // Adds 1 back to the picker's zero-based month, so 2
                                        // becomes 3 for March; any exception from building the
                                        // DateTime or from the callback is swallowed.
                                        action(new DateTime(args.Year, args.Month + 1, args.DayOfMonth, args1.HourOfDay, args1.Minute, 0));
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                            }
                            , temp.Hour, temp.Minute, true);
                        // Both dialogs are shown without a title bar.
                        timePickerDialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
                        timePickerDialog.Show();
                    }, temp.Year, temp.Month - 1, temp.Day);
                datePickerDialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
                datePickerDialog.Show();
            });
        }
    }
}

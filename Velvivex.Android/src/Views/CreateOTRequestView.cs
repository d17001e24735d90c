/*
 * Shows the create OT request screen. OnViewModelSet links the view model to this view and sets
 * the layout, and then Init, called from OnCreate, gives the buttons a shared effect. Init also
 * keeps three MvxSpinners on the positions of the view model's job type, OT type and reason, both
 * once at startup and on every later change of those properties. The screen also offers the same
 * date-then-time picker as the job screen.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using Velvivex.Core.ViewModels;
using MvvmCross.Platforms.Android.Binding.Views;
using System;
using System.Collections.Generic;

namespace Velvivex.Android.Views
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustPan, Theme = "@style/AppTheme", LaunchMode = LaunchMode.SingleTop)]
    public class CreateOTRequestView : BaseView<CreateOTRequestViewModel>, ICreateOTRequestView
    {
        public void Init()
        {
            // The color string is ARGB: 0x66 alpha, about 40%, over black.
            Extensions.ButtonExtensions.SetButtonEffectsByFilter(new List<View>() {
              FindViewById(Resource.Id.btnClose),
              FindViewById(Resource.Id.btnSave),
              FindViewById(Resource.Id.btnCall),
              FindViewById(Resource.Id.btnSubmit),
              FindViewById(Resource.Id.btnDone),
              FindViewById(Resource.Id.btnCopy),
              FindViewById(Resource.Id.btnConfirmDate),
        }, "#66000000");

            var spJobTypes = FindViewById<MvxSpinner>(Resource.Id.sp_jobType);
            var spOTTypes = FindViewById<MvxSpinner>(Resource.Id.sp_otType);
            var spReasons = FindViewById<MvxSpinner>(Resource.Id.sp_reason);

            // Keeps the spinners in step by position. These case strings must match the view
            // model's property names exactly, SeletedReason included. Job type and reason are
            // looked up by ObjectName in their name lists, and a null selection shows the first
            // entry.
            ViewModel.PropertyChanged += (sender, e) =>
            {
                int index;
                switch (e.PropertyName)
                {
                    case "SelectedJobType":
                        index = 0;
                        if (ViewModel.SelectedJobType != null)
                        {
                            index = ViewModel.JobTypes.IndexOf(ViewModel.SelectedJobType.ObjectName);
                        }
                        spJobTypes.SetSelection(index);
                        break;
                    case "SelectedOTType":
                        // SelectedOTType is already a position, so values below 0 are shown as the
                        // first entry.
                        index = ViewModel.SelectedOTType;
                        if (index < 0)
                        {
                            index = 0;
                        }
                        spOTTypes.SetSelection(index);
                        break;
                    case "SeletedReason":
                        index = 0;
                        if (ViewModel.SeletedReason != null)
                        {
                            index = ViewModel.Reasons.IndexOf(ViewModel.SeletedReason.ObjectName);
                        }
                        spReasons.SetSelection(index);
                        break;
                }
            };

            // Startup sync for selections made before the handler was attached. Each list is
            // checked for null first.
            if (ViewModel.JobTypes != null)
            {
                int index = 0;
                if (ViewModel.SelectedJobType != null)
                {
                    index = ViewModel.JobTypes.IndexOf(ViewModel.SelectedJobType.ObjectName);
                }

                spJobTypes.SetSelection(index);
            }

            if (ViewModel.OTTypes != null)
            {
                // A negative OT type index is shown as the first entry, as in the change handler.
                spOTTypes.SetSelection(Math.Max(ViewModel.SelectedOTType, 0));
            }

            if (ViewModel.Reasons != null)
            {
                int index = 0;
                if (ViewModel.SeletedReason != null)
                {
                    index = ViewModel.Reasons.IndexOf(ViewModel.SeletedReason.ObjectName);
                }
                spReasons.SetSelection(index);
            }
        }

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            ViewModel.View = this;
            SetContentView(Resource.Layout.ViewCreateOTRequest);
        }

        protected override void OnCreate(global::Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            Init();
        }

        /// <summary>
        /// Same chain as in CreateJobView. The zero-based month goes in and 1 is added on the way
        /// out, repeat date callbacks are ignored, and any exception from the DateTime or from
        /// action is swallowed. For example, picking index 0 (January) on day 5 at 14:30 yields
        /// that year's 5 January at 14:30:00.
        /// </summary>
        public void ShowDateTimePicker(DateTime? datetime, Action<DateTime> action)
        {
            RunOnUiThread(() =>
            {
                bool shownTimePicker = false;

                var temp = datetime ?? DateTime.Now;
                var dlgDate = new global::Android.App.DatePickerDialog(this, (s, args) =>
                {
                    if (shownTimePicker)
                    {
                        return;
                    }
                    shownTimePicker = true;
                    var dlgTime = new TimePickerDialog(this, (s1, args1) =>
                    {
                        if (action != null)
                        {
                            try
                            {
                                action.Invoke(new DateTime(args.Year, args.Month + 1, args.DayOfMonth, args1.HourOfDay, args1.Minute, 0));
                            }
                            catch (Exception)
                            {

                            }
                        }
                    }, temp.Hour, temp.Minute, true);

                    dlgTime.RequestWindowFeature((int)WindowFeatures.NoTitle);
                    dlgTime.Show();
                }, temp.Year, temp.Month - 1, temp.Day);

                dlgDate.RequestWindowFeature((int)WindowFeatures.NoTitle);
                dlgDate.Show();
            });
        }
    }
}

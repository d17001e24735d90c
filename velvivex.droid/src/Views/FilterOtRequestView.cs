/*
 * Shows the OT request filter screen and keeps three spinners for job type, OT type and reason
 * matched to the view model's selected text values. Init subscribes to PropertyChanged for later
 * changes and then applies the current values once. Positions come from IndexOf on each list, with
 * no fallback for a null selection.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using velvivex.core.ViewModels;
using MvvmCross.Core.ViewModels;
using velvivex.droid.Extensions;
using System;
using MvvmCross.Droid.Support.V7.AppCompat;
using Android.Support.V7.Widget;
using MvvmCross.Binding.Droid.Views;
using velvivex.core.Services;
using Android.Widget;
using MvvmCross.Platform;

namespace velvivex.droid.Views
{
	[Activity(Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.SensorPortrait, WindowSoftInputMode = SoftInput.StateHidden, LaunchMode = Android.Content.PM.LaunchMode.SingleTop)]
	public class FilterOtRequestView : BaseView<FilterOtRequestViewModel> , IFilterOtRequestView
	{
		public void Init()
		{
			// Gives the whole filter layout the pressed-state colour filter, here black with
			// partial alpha in ARGB hex.
			FindViewById<LinearLayout>(Resource.Id.filterlayout).SetButtonEffectByFilter("#66000000");

			var spJobTypes = FindViewById<MvxSpinner>(Resource.Id.spJobType);
			var spOTTypes = FindViewById<MvxSpinner>(Resource.Id.spOTType);
			var spReasons = FindViewById<MvxSpinner>(Resource.Id.spReason);

			// Case strings must equal the view model's property names exactly, including the
			// SeletedJobTypeText spelling, or that spinner stops following changes.
			ViewModel.PropertyChanged += delegate (object sender, System.ComponentModel.PropertyChangedEventArgs e)
			{
				int index;
				switch (e.PropertyName)
				{
					case "SeletedJobTypeText":
						index = this.ViewModel.JobTypes.IndexOf(this.ViewModel.SeletedJobTypeText);
						spJobTypes.SetSelection(index);
						break;
					case "SelectedOTTypeText":
						index = this.ViewModel.OTTypes.IndexOf(this.ViewModel.SelectedOTTypeText);
						spOTTypes.SetSelection(index);
						break;
					case "SelectedReasonText":
						index = this.ViewModel.Reasons.IndexOf(this.ViewModel.SelectedReasonText);
						spReasons.SetSelection(index);
						break;
					default:
						break;
				}
			};

			// Initial sync, applied only to lists that are already non-null.
			if (ViewModel.JobTypes != null)
			{
				var index = this.ViewModel.JobTypes.IndexOf(this.ViewModel.SeletedJobTypeText);
				spJobTypes.SetSelection(index);
			}

			if (ViewModel.OTTypes != null)
			{
				var index = this.ViewModel.OTTypes.IndexOf(this.ViewModel.SelectedOTTypeText);
				spOTTypes.SetSelection(index);
			}

			if (ViewModel.Reasons != null)
			{
				var index = this.ViewModel.Reasons.IndexOf(this.ViewModel.SelectedReasonText);
				spReasons.SetSelection(index);
			}
		}

		protected override void OnViewModelSet()
		{
			base.OnViewModelSet();
			ViewModel.View = this;
			SetContentView(Resource.Layout.FilterOTRequestView);
		}

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			Init();
		}

		/// <summary>
		/// Shows a title-less date picker on the UI thread from date or today, with Month - 1
		/// because the dialog's months start at 0.
		/// </summary>
		public void ShowDatePicker(DateTime? date, Action<DateTime> action)
		{
			RunOnUiThread(() =>
			{
				DateTime defaultDate = date ?? DateTime.Now;
				var dpd = new DatePickerDialog(this, (sender, args) =>
				{
					action?.Invoke(args.Date);
				}, defaultDate.Year, defaultDate.Month - 1, defaultDate.Day);
				dpd.RequestWindowFeature((int)WindowFeatures.NoTitle);
				dpd.Show();
			});
		}
	}
}

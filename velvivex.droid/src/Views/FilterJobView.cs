/*
 * Shows the job filter screen and keeps six spinner selections in step with the view model's
 * selected values. Init finds the spinners and subscribes to PropertyChanged, so each later change
 * to a selected value moves its spinner, then applies the current selections once. A null
 * selection maps to the first entry. The activity also supplies the date picker the view model
 * asks for.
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
using Android.Widget;

namespace velvivex.droid.Views
{
	[Activity(Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.SensorPortrait, WindowSoftInputMode = SoftInput.StateHidden, LaunchMode = Android.Content.PM.LaunchMode.SingleTop)]
	public class FilterJobView : BaseView<FilterJobViewModel>, IFilterJobView
	{
		public void Init()
		{
			// These ids must exist in the FilterJobView layout that OnViewModelSet sets before
			// Init runs.
			var spRoutes = FindViewById<MvxSpinner>(Resource.Id.spRoute);
			var spTypesOfWork = FindViewById<MvxSpinner>(Resource.Id.spTypeOfWork);
			var spTypesOfService = FindViewById<MvxSpinner>(Resource.Id.spTypeOfService);
			var spTypesOfProblem = FindViewById<MvxSpinner>(Resource.Id.spTypeOfProblem);
			var spCausesOfProblem = FindViewById<MvxSpinner>(Resource.Id.spCauseOfProblem);
			var spResolutions = FindViewById<MvxSpinner>(Resource.Id.spResolution);


			// Property names are matched as string literals, so renaming a view-model property
			// without changing its case silently stops that spinner from following it. Each case
			// looks up the selected item's position in its list and selects it; a null selection
			// resets to index 0, e.g. clearing SelectedRoute moves spRoutes back to its first
			// entry.
			ViewModel.PropertyChanged += delegate (object sender, System.ComponentModel.PropertyChangedEventArgs e)
			{
				int selectedIndex;
				switch (e.PropertyName)
				{
					case "SelectedRoute":
						selectedIndex = 0;
						if (ViewModel.SelectedRoute != null)
						{
							selectedIndex = ViewModel.Routes.IndexOf(ViewModel.SelectedRoute);
						}
						spRoutes.SetSelection(selectedIndex);
						break;
					case "SelectedTypeOfWork":
						selectedIndex = 0;
						if (ViewModel.SelectedTypeOfWork != null)
						{
							selectedIndex = ViewModel.TypeOfWork.IndexOf(ViewModel.SelectedTypeOfWork);
						}
						spTypesOfWork.SetSelection(selectedIndex);
						break;
					case "SelectedTypeOfService":
						selectedIndex = 0;
						if (ViewModel.SelectedTypeOfService != null)
						{
							selectedIndex = ViewModel.TypeOfServices.IndexOf(ViewModel.SelectedTypeOfService);
						}
						spTypesOfService.SetSelection(selectedIndex);
						break;
					case "SelectedTypeOfProblem":
						selectedIndex = 0;
						if (ViewModel.SelectedTypeOfProblem != null)
						{
							selectedIndex = ViewModel.TypeOfProblem.IndexOf(ViewModel.SelectedTypeOfProblem);
						}
						spTypesOfProblem.SetSelection(selectedIndex);
						break;
					case "SelectedCauseOfProblem":
						selectedIndex = 0;
						if (ViewModel.SelectedCauseOfProblem != null)
						{
							selectedIndex = ViewModel.CausesOfProblem.IndexOf(ViewModel.SelectedCauseOfProblem);
						}
						spCausesOfProblem.SetSelection(selectedIndex);
						break;
					case "SelectedResolution":
						selectedIndex = 0;
						if (ViewModel.SelectedResolution != null)
						{
							selectedIndex = ViewModel.Resolutions.IndexOf(ViewModel.SelectedResolution);
						}
						spResolutions.SetSelection(selectedIndex);
						break;
					default:
						break;
				}
			};

			// Initial pass for values set before the subscription existed; each spinner is set
			// only when its list is non-null.
			if (ViewModel.Routes != null)
			{
				var selectedIndex = 0;
				if (ViewModel.SelectedRoute != null)
				{
					selectedIndex = ViewModel.Routes.IndexOf(ViewModel.SelectedRoute);
				}
				spRoutes.SetSelection(selectedIndex);
			}

			if (ViewModel.TypeOfWork != null)
			{
				var selectedIndex = 0;
				if (ViewModel.SelectedTypeOfWork != null)
				{
					selectedIndex = ViewModel.TypeOfWork.IndexOf(ViewModel.SelectedTypeOfWork);
				}
				spTypesOfWork.SetSelection(selectedIndex);
			}

			if (ViewModel.TypeOfServices != null)
			{
				var selectedIndex = 0;
				if (ViewModel.SelectedTypeOfService != null)
				{
					selectedIndex = ViewModel.TypeOfServices.IndexOf(ViewModel.SelectedTypeOfService);
				}
				spTypesOfService.SetSelection(selectedIndex);
			}

			if (ViewModel.TypeOfProblem != null)
			{
				var selectedIndex = 0;
				if (ViewModel.SelectedTypeOfProblem != null)
				{
					selectedIndex = ViewModel.TypeOfProblem.IndexOf(ViewModel.SelectedTypeOfProblem);
				}
				spTypesOfProblem.SetSelection(selectedIndex);
			}

			if (ViewModel.CausesOfProblem != null)
			{
				var selectedIndex = 0;
				if (ViewModel.SelectedCauseOfProblem != null)
				{
					selectedIndex = ViewModel.CausesOfProblem.IndexOf(ViewModel.SelectedCauseOfProblem);
				}
				spCausesOfProblem.SetSelection(selectedIndex);
			}

			if (ViewModel.Resolutions != null)
			{
				var selectedIndex = 0;
				if (ViewModel.SelectedResolution != null)
				{
					selectedIndex = ViewModel.Resolutions.IndexOf(ViewModel.SelectedResolution);
				}
				spResolutions.SetSelection(selectedIndex);
			}

		}

		/// <summary>
		/// Sets the layout and registers this activity as the view model's view; Init's lookups
		/// need the layout in place first.
		/// </summary>
		protected override void OnViewModelSet()
		{
			base.OnViewModelSet();
			ViewModel.View = this;
			SetContentView(Resource.Layout.FilterJobView);
		}

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			Init();
		}

		/// <summary>
		/// Shows a title-less date picker on the UI thread, starting at date or today; the dialog
		/// counts months from 0, hence Month - 1, and the chosen date goes to action.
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

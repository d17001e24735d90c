/*
 * Drives a screen that fetches equipment movement history for one site block unit, one job type
 * and a date range. Initialize loads job types from the cache service, preselects the one whose
 * CodeName is "CB" or else the first, and sets the range to the last fourteen days. The date
 * commands open the View's date picker, whose callback writes back through DateFrom or DateTo so
 * the matching text follows. GetDataAsync checks connectivity and the required fields, calls the
 * API service, and rebuilds Histories as item view models built with this view model and the
 * IsCallback flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Velvivex.Core.Exceptions;
using Velvivex.Core.Helpers;
using Velvivex.Core.Models;
using Velvivex.Core.Services;
using Velvivex.Core.ViewModels.Items;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace Velvivex.Core.ViewModels
{
	public class EquipmentMovementHistoryViewModel : BaseViewModel
	{
		/// <summary>
		/// Each nullable date has a text twin; the date setter rewrites the text, using an empty
		/// string when the date is null.
		/// </summary>
		private DateTime? mDateFrom;
		private string mDateFromText;
		private DateTime? mDateTo;
		private string mDateToText;
		private string mSiteBlockUnit;
		private List<Code> mTypeOfWork = new List<Code>();
		private MvxObservableCollection<string> mTypeOfWorkText = new MvxObservableCollection<string>();
		private Code mSelectedTypeOfWorkd;
		private MvxObservableCollection<EquipmentMovementHistoryItemViewModel> mHistories = new MvxObservableCollection<EquipmentMovementHistoryItemViewModel>();
		private bool mIsCallback;
		private MvxCommand mDateFromClickCommand;
		private MvxCommand mDateToClickCommand;
		private MvxCommand<string> mTypeOfWorkItemClickCommand;
		private MvxCommand mGenerateReportClickCommand;
		/// <summary>
		/// Starts true; TypeOfWorkItemClick clears it on its first call on OS.Touch, and that call
		/// selects nothing.
		/// </summary>
		private bool isFirstTypeOfWorkLoading = true;

		public EquipmentMovementHistoryViewModel(IMvxNavigationService navigationService, IMessageboxService messageboxService, IPlatformService platformService, IProgressService progressService, IApiService apiService, ICacheService cacheService)
			: base(navigationService, messageboxService, progressService, platformService, apiService, cacheService)
		{
		}

		/// <summary>
		/// Set from outside; while it is null the date commands do nothing.
		/// </summary>
		public IEquipmentMovementHistory View { get; set; }

		public DateTime? DateFrom
		{
			get { return mDateFrom; }
			set
			{
				mDateFrom = value;
                DateFromText = mDateFrom.HasValue ?  mDateFrom.ToDateString() : string.Empty;
				RaisePropertyChanged(nameof(DateFrom));
			}
		}

		public string DateFromText
		{
			get { return mDateFromText; }
			set
			{
				mDateFromText = value;
				RaisePropertyChanged(nameof(DateFromText));
			}
		}

		public DateTime? DateTo
		{
			get { return mDateTo; }
			set
			{
				mDateTo = value;
				DateToText = mDateTo.HasValue ? mDateTo.ToDateString() : string.Empty;
				RaisePropertyChanged(nameof(DateTo));
			}
		}

		public string DateToText
		{
			get { return mDateToText; }
			set
			{
				mDateToText = value;
				RaisePropertyChanged(nameof(DateToText));
			}
		}

		public string SiteBlockUnit
		{
			get { return mSiteBlockUnit; }
			set
			{
				mSiteBlockUnit = value;
				RaisePropertyChanged(nameof(SiteBlockUnit));
			}
		}

		/// <summary>
		/// Only assigning a new list refreshes TypeOfWorkText; changing the list in place, as
		/// Initialize's Clear does, leaves the text list as it was.
		/// </summary>
		public List<Code> TypeOfWork
		{
			get { return mTypeOfWork; }
			set
			{
				mTypeOfWork = value;
				RaisePropertyChanged(nameof(TypeOfWork));
				// Only entries with a non-empty ObjectName appear in TypeOfWorkText.
				// TypeOfWorkItemClick finds a picked name in TypeOfWork by its ObjectName.
				TypeOfWorkText.Clear();
				TypeOfWorkText.AddRange(mTypeOfWork.Where(item => !string.IsNullOrEmpty(item.ObjectName)).Select(item => item.ObjectName));
                RaisePropertyChanged(() => TypeOfWorkText);
			}
		}

		public MvxObservableCollection<string> TypeOfWorkText
		{
			get { return mTypeOfWorkText; }
			set
			{
				mTypeOfWorkText = value;
				RaisePropertyChanged(nameof(TypeOfWorkText));
			}
		}

		public Code SelectedTypeOfWork
		{
			get { return mSelectedTypeOfWorkd; }
			set
			{
				mSelectedTypeOfWorkd = value;
                RaisePropertyChanged(nameof(SelectedTypeOfWork));
			}
		}

		public MvxObservableCollection<EquipmentMovementHistoryItemViewModel> Histories
		{
			get { return mHistories; }
			set
			{
				mHistories = value;
				RaisePropertyChanged(nameof(Histories));
			}
		}

		public bool IsCallback
		{
			get { return mIsCallback; }
			set
			{
				mIsCallback = value;
				RaisePropertyChanged(nameof(IsCallback));
			}
		}

		public override async Task Initialize()
		{
			await base.Initialize();

            if (mCacheService.TypesOfService != null && mCacheService.TypesOfService.Count > 0)
            {
				TypeOfWork = mCacheService.TypesOfService;
                // A null CodeName becomes "" before IndexOf runs; for example, codes [A, CB, D]
                // give index 1, and a list with no "CB" falls back to index 0.
                int index = mCacheService.TypesOfService.Select(item => item.CodeName ?? "").ToList().IndexOf("CB");
                if (index < 0)
                    index = 0;
				SelectedTypeOfWork = mCacheService.TypesOfService[index];
            }
            else
            {
				// With no cached types the selection is null, so GetDataAsync stops at the Job
				// Type toast.
				TypeOfWork.Clear();
				SelectedTypeOfWork = null;
            }

            // Default range: fourteen days before now up to now, both keeping the current time of
            // day.
            DateFrom = DateTime.Now.AddDays(-14);
			DateTo = DateTime.Now;
		}

		public MvxCommand DateFromClickCommand => mDateFromClickCommand ?? (mDateFromClickCommand = new MvxCommand(DateFromClick));

		private void DateFromClick()
		{
			if (View != null)
				View.ShowDatePicker(DateFrom, (date) =>
				{
					DateFrom = date;
				});
		}

		public MvxCommand DateToClickCommand => mDateToClickCommand ?? (mDateToClickCommand = new MvxCommand(DateToClick));

		private void DateToClick()
		{
			if (View != null)
				View.ShowDatePicker(DateTo, (date) =>
				{
					DateTo = date;
				});
		}

		public MvxCommand<string> TypeOfWorkItemClickCommand => mTypeOfWorkItemClickCommand ?? (mTypeOfWorkItemClickCommand = new MvxCommand<string>(TypeOfWorkItemClick));

		private void TypeOfWorkItemClick(string typeName)
		{
			if (isFirstTypeOfWorkLoading && mPlatformService.OS == OS.Touch)
			{
				isFirstTypeOfWorkLoading = false;
				return;
			}
			// Matches by display name, so with duplicate ObjectNames the first match wins.
			int index = TypeOfWork.FindIndex(item => item.ObjectName == typeName);
			SelectedTypeOfWork = TypeOfWork[index];
		}

		public MvxCommand GenerateReportClickCommand => mGenerateReportClickCommand ?? (mGenerateReportClickCommand = new MvxCommand(GenerateReportClick));

		/// <summary>
		/// Runs GetDataAsync with the progress UI and does not wait for it to finish.
		/// </summary>
		private async void GenerateReportClick()
		{
			GetDataAsync();
		}

		/// <summary>
		/// Checks run in order: connectivity, SiteBlockUnit, then SelectedTypeOfWork. The first
		/// failure shows a toast and returns before any progress UI appears. Passing hasProgress
		/// false runs the same fetch without the network indicator and progress overlay.
		/// </summary>
		public async Task GetDataAsync(bool hasProgress = true)
		{
			if (!NetworkConnectivity.HasInternetAccess)
			{
				Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
				return;
			}

			if (string.IsNullOrEmpty(SiteBlockUnit))
			{
				mMessageboxService.ShowToast("Site Block Unit is required", 1500);
				return;
			}

			if (SelectedTypeOfWork == null)
			{
				mMessageboxService.ShowToast("Job Type is required", 1500);
				return;
			}

			if (hasProgress)
			{
				mPlatformService.ShowNetworkIndicator();
				mProgressService.ShowProgress();
			}

			try
			{
				var response = await mApiService.GetEquipmentMovementHistories(DateFrom, DateTo, SiteBlockUnit, SelectedTypeOfWork.ObjectID);

				// Histories is cleared only after the call returns, so a thrown call keeps the old
				// rows, and a null response leaves the list empty.
				Histories.Clear();
				if (response != null)
				{
                    // The flag is fixed from the selection at fetch time and given to every item
                    // built from this response.
                    IsCallback = "CB".Equals(SelectedTypeOfWork.CodeName);
                    Histories.AddRange(response.Select(item => new EquipmentMovementHistoryItemViewModel(this, item, IsCallback)));
				}
			}
			catch (SessionExpiredException)
			{
				// The base handler is started without awaiting, and control falls through to hide
				// the progress UI.
				HandleSessionExpiredAsync();
			}

			if (hasProgress)
			{
				mPlatformService.HideNetworkIndicator();
				mProgressService.HideProgress();
			}
		}
	}
}

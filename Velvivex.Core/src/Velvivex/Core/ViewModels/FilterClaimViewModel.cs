/*
 * Edits the claim list filter held in the cache service, which is a date range and a set of
 * statuses. Initialize copies the cached filter into the properties, creating an empty filter if
 * none is cached, and turns stored status codes into names for display. Status clicks toggle names
 * in SelectedStatuses. Reset clears the dates and statuses on screen only. Save writes codes back
 * to the cached filter, publishes a refresh message for BriefClaim data and closes the screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Velvivex.Core.Enums;
using Velvivex.Core.Helpers;
using Velvivex.Core.Messengers;
using Velvivex.Core.Models;
using Velvivex.Core.Services;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;

namespace Velvivex.Core.ViewModels
{
	public class FilterClaimViewModel : BaseViewModel
	{
		private ClaimType mClaimType;
		private DateTime? mClaimDateFrom;
		private string mClaimDateFromText;
		private DateTime? mClaimDateTo;
		private string mClaimDateToText;
		/// <summary>
		/// ClaimStatuses holds display names in the cache's order; SelectedStatuses holds the
		/// chosen names, not codes.
		/// </summary>
		private List<String> mClaimStatuses = new List<string>();
		private List<string> mSelectedStatuses = new List<string>();
		private MvxCommand mClaimDateFromClickCommand;
		private MvxCommand mClaimDateToClickCommand;
		private MvxCommand<string> mClaimStatusClickCommand;
		private MvxCommand mResetClickCommand;
		private MvxCommand mSaveClickCommand;

		public FilterClaimViewModel(IMvxNavigationService navigationService, IMessageboxService messageboxService, IPlatformService platformService, IProgressService progressService, IApiService apiService, ICacheService cacheService)
			: base(navigationService, messageboxService, progressService, platformService, apiService, cacheService)
		{
		}

		public IFilterClaimView View { get; set; }

		public ClaimType ClaimType
		{
			get { return mClaimType; }
			set
			{
				mClaimType = value;
				RaisePropertyChanged(nameof(ClaimType));
			}
		}

		/// <summary>
		/// The setter also rewrites ClaimDateFromText, which is empty when the date is null.
		/// </summary>
		public DateTime? ClaimDateFrom
		{
			get { return mClaimDateFrom; }
			set
			{
				mClaimDateFrom = value;
				ClaimDateFromText = mClaimDateFrom.HasValue ? mClaimDateFrom.ToDateString() : string.Empty;
				RaisePropertyChanged(nameof(ClaimDateFrom));
			}
		}

		public string ClaimDateFromText
		{
			get { return mClaimDateFromText; }
			set
			{
				mClaimDateFromText = value;
				RaisePropertyChanged(nameof(ClaimDateFromText));
			}
		}

		public DateTime? ClaimDateTo
		{
			get { return mClaimDateTo; }
			set
			{
				mClaimDateTo = value;
				ClaimDateToText = mClaimDateTo.HasValue ? mClaimDateTo.ToDateString() : string.Empty;
				RaisePropertyChanged(nameof(ClaimDateTo));
			}
		}

		public string ClaimDateToText
		{
			get { return mClaimDateToText; }
			set
			{
				mClaimDateToText = value;
				RaisePropertyChanged(nameof(ClaimDateToText));
			}
		}

		public List<string> ClaimStatuses
		{
			get { return mClaimStatuses; }
			set
			{
				mClaimStatuses = value;
				RaisePropertyChanged(nameof(ClaimStatuses));
			}
		}

		/// <summary>
		/// ClaimStatusClick changes this list in place and raises the change itself; assigning a
		/// new list raises it through this setter.
		/// </summary>
		public List<string> SelectedStatuses
		{
			get { return mSelectedStatuses; }
			set
			{
				mSelectedStatuses = value;
				RaisePropertyChanged(nameof(SelectedStatuses));
			}
		}

		public override async Task Initialize()
		{
			await base.Initialize();

			// Creating the filter here lets SaveClickAsync write to it without a null check, and
			// it stays in the cache even if the screen closes without saving.
			if (mCacheService.ClaimFilter == null)
				mCacheService.ClaimFilter = new ClaimFilter();

			// Rebuilding from Ticks keeps the date and time but gives the copy
			// DateTimeKind.Unspecified. A null stored date leaves the property unchanged.
			if (mCacheService.ClaimFilter.FromDateTime.HasValue)
				ClaimDateFrom = new DateTime(mCacheService.ClaimFilter.FromDateTime.Value.Ticks);

			if (mCacheService.ClaimFilter.EndDateTime.HasValue)
				ClaimDateTo = new DateTime(mCacheService.ClaimFilter.EndDateTime.Value.Ticks);

			// With no cached statuses there is nothing to choose and nothing selected, even if the
			// filter stores a status string.
			if (mCacheService.ClaimStatuses.Count == 0)
			{
				ClaimStatuses = new List<string>();
				SelectedStatuses = new List<string>();
			}
			else
			{
				// The screen shows status names, while the filter stores codes separated by
				// commas. Positions in mCacheService.ClaimStatuses link each name to its code. For example,
				// stored "A,C" with codes [A,B,C] and names [N1,N2,N3] selects N1 and N3.
				ClaimStatuses = new List<string>(mCacheService.ClaimStatuses.Select(item => item.StatusName));
				SelectedStatuses = new List<string>();
				if (!string.IsNullOrEmpty(mCacheService.ClaimFilter.Status))
				{
					// Codes are matched exactly as split, with no trimming.
					string[] statuses = mCacheService.ClaimFilter.Status.Split(',');
					List<string> statusNames = mCacheService.ClaimStatuses.Select(item => item.StatusCode).ToList();
					foreach (string status in statuses)
					{
						// A stored code missing from mCacheService.ClaimStatuses is skipped.
						int index = statusNames.IndexOf(status);
						if (index >= 0)
						{
							SelectedStatuses.Add(ClaimStatuses[index]);
						}
					}
					// The selection was filled in place, so one change is raised here for the
					// whole list.
					RaisePropertyChanged(() => SelectedStatuses);
				}
			}
		}

		public MvxCommand ClaimDateFromClickCommand => mClaimDateFromClickCommand ?? (mClaimDateFromClickCommand = new MvxCommand(ClaimDateFromClick));

		private void ClaimDateFromClick()
		{
			if (View != null)
				View.ShowDatePicker(ClaimDateFrom, (date) =>
				{
					ClaimDateFrom = date;
				});
		}

		public MvxCommand ClaimDateToClickCommand => mClaimDateToClickCommand ?? (mClaimDateToClickCommand = new MvxCommand(ClaimDateToClick));

		private void ClaimDateToClick()
		{
			if (View != null)
				View.ShowDatePicker(ClaimDateTo, (date) =>
				{
					ClaimDateTo = date;
				});
		}

		public MvxCommand<string> ClaimStatusClickCommand => mClaimStatusClickCommand ?? (mClaimStatusClickCommand = new MvxCommand<string>(ClaimStatusClick));

		/// <summary>
		/// Toggles by name: a selected name is removed and any other name is added at the end, so
		/// Save joins codes in click order.
		/// </summary>
		private void ClaimStatusClick(string status)
		{
			if (SelectedStatuses.Contains(status))
			{
				SelectedStatuses.Remove(status);
                RaisePropertyChanged(() => SelectedStatuses);
			}
			else
			{
				SelectedStatuses.Add(status);
                RaisePropertyChanged(() => SelectedStatuses);
			}
		}

		public MvxCommand ResetClickCommand => mResetClickCommand ?? (mResetClickCommand = new MvxCommand(ResetClick));

		/// <summary>
		/// Only the on-screen state is cleared; the cached filter changes only when Save runs.
		/// </summary>
		private void ResetClick()
		{
			SetDefaultFilter();
		}

		public MvxCommand SaveClickCommand => mSaveClickCommand ?? (mSaveClickCommand = new MvxCommand(SaveClickAsync));

		private async void SaveClickAsync()
		{
			string statuses = null;
            if (SelectedStatuses.Count > 0)
            {
				// Selected names are turned back into codes and joined with commas in selection
				// order. Every name must exist in mCacheService.ClaimStatuses or First throws. With nothing
				// selected, null is stored.
				statuses = mCacheService.ClaimStatuses.First(item => item.StatusName.Equals(SelectedStatuses[0])).StatusCode;
                for (int i = 1; i < SelectedStatuses.Count; i++)
				{
					string code = mCacheService.ClaimStatuses.First(item => item.StatusName.Equals(SelectedStatuses[i])).StatusCode;
					statuses = statuses + "," + code;
				}
			}

			// Dates are stored as chosen, and null means no bound on that side.
			mCacheService.ClaimFilter.FromDateTime = ClaimDateFrom;
			mCacheService.ClaimFilter.EndDateTime = ClaimDateTo;
			mCacheService.ClaimFilter.Status = statuses;

			// Published before closing, so listeners for UpdateDataMessage<BriefClaim> refresh
			// with the filter just written.
			Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new UpdateDataMessage<BriefClaim>(this, UpdateType.Refresh));
			await mNavigationService.Close(this);
		}

		public object Statuses { get; set; }

		// Functions
		private void SetDefaultFilter()
		{
			ClaimDateFrom = null;
			ClaimDateTo = null;
			SelectedStatuses = new List<string>();
		}
	}
}

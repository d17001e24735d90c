/*
 * Drives a paged job list: pages of jobs are fetched from the API service using SearchText and the
 * filter in us.JobFilter, wrapped as JobItemViewModel and kept in the bindable Jobs collection.
 * Initialize subscribes to job update messages and then starts a first load. The Refresh and
 * Search commands and Refresh messages restart from page 1, while LoadMore appends the next page.
 * mCurrentPage and mTotalPage are paging state shared by these paths, and each successful response
 * overwrites them. Tapping an item fetches that job again and navigates to CreateJobViewModel with
 * it.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using velvivex.core.Services;
using velvivex.core.ViewModels.Items;
using velvivex.core.Models;
using System.Windows.Input;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using velvivex.core.Messengers;

using System.Collections.Generic;
using velvivex.core.Exceptions;
using Plugin.Connectivity;

namespace velvivex.core.ViewModels
{
	public class JobViewModel : BaseSubViewModel
	{
		public JobViewModel(
			IMvxNavigationService navigationService, 
			IMessageboxService messageboxService,
			IPlatformService platformService,
			IProgressService progressService,
			IApiService apiService,
			ICacheService cacheService) : base(navigationService, messageboxService, platformService, progressService, apiService, cacheService)
		{
			
		}

		/// <summary>
		/// Only SearchClick uses this, and it checks for null first, so the property may stay
		/// unset.
		/// </summary>
		public IJobView View { get; set; }

		private MvxObservableCollection<JobItemViewModel> mJobs = new MvxObservableCollection<JobItemViewModel>();
		/// <summary>
		/// Loads change the existing collection through Clear and AddRange. Assigning a new
		/// collection raises a property change so bindings pick it up.
		/// </summary>
		public MvxObservableCollection<JobItemViewModel> Jobs
		{
			get
			{ 
				return mJobs;
			}
			set
			{
				mJobs = value;
				RaisePropertyChanged(() => Jobs);
			}
		}

		/// <summary>
		/// Both start at 0, are set to 1 by GetJobsData, and are then taken from each successful
		/// response. LoadMore stops when they are equal, for example after a response with
		/// TotalPage 3 and CurrentPage 3.
		/// </summary>
		private int mTotalPage = 0;
		private int mCurrentPage = 0;

		/// <summary>
		/// LoadJobsAsync reads this only when a request is made, so setting it does not reload by
		/// itself.
		/// </summary>
		private string mSearchText;
		public string SearchText
		{
			get
			{
				return mSearchText;
			}
			set
			{
				mSearchText = value;
				RaisePropertyChanged(() => SearchText);
			}
		}

		public override async Task Initialize ()
		{
			await base.Initialize();

			// Subscribing comes before the first fetch, so update messages are handled during the
			// 500 ms delay as well.
			RegisterMessengers();

			await Task.Delay(500);

			// The returned task is not awaited, so Initialize completes without waiting for the
			// first page.
			GetJobsData (true);
		}

		public override void ViewDestroy(bool viewFinishing = true)
		{
			// Unsubscribing happens here only when the platform service reports OS.Touch. For any
			// other value the token is left as it is.
			if (mPlatformService.OS == OS.Touch)
			{
				UnRegisterMessengers();
			}

			base.ViewDestroy(viewFinishing);
		}

		private MvxCommand mRefreshClickCommand;
		/// <summary>
		/// Defines the RefreshClickCommand that is bound to the Refresh button
		/// </summary>
		public MvxCommand RefreshClickCommand
		{
			get
			{
				// The command is created on first access and cached, so every binding gets the
				// same instance.
				return mRefreshClickCommand ?? (mRefreshClickCommand = new MvxCommand(RefreshClick));
			}
		}

		private void RefreshClick() 
		{
			GetJobsData (true);
		}

		private MvxCommand mSearchClickCommand;
		/// <summary>
		/// Defines the SearchClickCommand that is bound to the Search button
		/// </summary>
		public MvxCommand SearchClickCommand
		{
			get
			{
				return mSearchClickCommand ?? (mSearchClickCommand = new MvxCommand(SearchClick));
			}
		}

		/// <summary>
		/// Hides the keyboard if a view is attached, then reloads from page 1 with the current
		/// SearchText.
		/// </summary>
		private void SearchClick() 
		{ 
			if (View != null)
			{	
				View.HideKeyboard();
			}

			GetJobsData (true);
		}

		private MvxCommand<JobItemViewModel> mJobItemClickCommand;
		public MvxCommand<JobItemViewModel> JobItemClickCommand
		{
			get
			{
				return mJobItemClickCommand ?? (mJobItemClickCommand = new MvxCommand<JobItemViewModel>(JobItemClick));
			}
		}

		private async void JobItemClick(JobItemViewModel item)
		{
			// With no connection a toast is shown and the method returns before any indicator or
			// progress appears.
			if (!CrossConnectivity.Current.IsConnected) 
			{
				Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
				return;			
			}

			mPlatformService.ShowNetworkIndicator();
			// If ShowProgress returns false, nothing is fetched.
			if (!mProgressService.ShowProgress())
			{
				return;
			}

			try
			{
				// The job is fetched again by the item's ObjectID. Navigation happens only when
				// the API returns a non-null job.
				var job = await mApiService.GetJob(item.Job.ObjectID);
				if (job != null)
				{
					await mNavigationService.Navigate<CreateJobViewModel, Job>(job);
				}
			} 
			catch (SessionExpiredException sEx) 
			{
				// Session expiry goes to the base handler. Other exceptions are not caught here.
				HandleSessionExpiredAsync();
			}
			
			// This line is reached after success, after a null job or after session expiry, so the
			// indicators are hidden in each of those cases.
			mPlatformService.HideNetworkIndicator();
			mProgressService.HideProgress();
		}

		/// <summary>
		/// Reset path. It checks the connection, sets both counters to 1, and loads page 1 with
		/// isFirstLoad true. Jobs is cleared only after the API call returns.
		/// </summary>
		private async Task GetJobsData(bool hasProgress = true)
		{
			if (!CrossConnectivity.Current.IsConnected) 
			{
				Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
				return;			
			}

			mTotalPage = 1;
			mCurrentPage = 1;
			await LoadJobsAsync(hasProgress, true);
		}

		public async Task LoadMore ()
		{
			// Returns once the last reported page has been loaded. For example, with 3 total pages
			// and current page 3 nothing is requested.
			if (mCurrentPage == mTotalPage)
			{
				return;
			}

			// The page is advanced before the request because LoadJobsAsync reads mCurrentPage. On
			// failure it is stepped back so a later call asks for the same page again: 2 becomes
			// 3, the request fails, and it returns to 2.
			mCurrentPage++;
			Mvx.Trace("Page: " + mCurrentPage, new object[0]);
			var result = await LoadJobsAsync(true, false);
			if (!result)
			{
				mCurrentPage--;
			}
		}

		/// <summary>
		/// Requests page mCurrentPage with 10 items. Returns true only for a non-null response.
		/// Returns false when there is no connection, progress is refused, the response is null or
		/// the session has expired.
		/// </summary>
		private async Task<bool> LoadJobsAsync(bool hasProgress = true, bool isFirstLoad = false)
		{
			if (!CrossConnectivity.Current.IsConnected) 
			{
				Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
				return false;			
			}

			if (hasProgress)
			{
				mPlatformService.ShowNetworkIndicator();
				if (!mProgressService.ShowProgress())
				{
					return false;
				}
			}

			try 
			{
				// A missing filter is replaced by a default JobFilter and stored back, so later
				// loads reuse it.
				if (us.JobFilter == null)
				{
					us.JobFilter = new JobFilter();
				}

				var status = us.JobFilter.Status;
				var searchText = SearchText;
				var routeID = us.JobFilter.RouteID;
				var equipmentID = us.JobFilter.EquipmentID;
				var locationID = us.JobFilter.LocationID;
				var typeOfWorkID = us.JobFilter.TypeOfWorkID;
				var typeOfServiceID = us.JobFilter.TypeOfServiceID;
				var typeOfProblemID = us.JobFilter.TypeOfProblemID;
				var causeOfProblemID = us.JobFilter.CauseOfProblemID;
				var resolutionID = us.JobFilter.ResolutionID;
				var description = us.JobFilter.Description;
				var actualStartDateTimeFrom = us.JobFilter.ActualStartDateTimeFrom;
				var actualStartDateTimeTo = us.JobFilter.ActualStartDateTimeTo;
				var actualEndDateTimeFrom = us.JobFilter.ActualEndDateTimeFrom;
				var actualEndDateTimeTo = us.JobFilter.ActualEndDateTimeTo;
				var scheduleStartDateTimeFrom = us.JobFilter.ScheduleStartDateTimeFrom;
				var scheduleStartDateTimeTo = us.JobFilter.ScheduleStartDateTimeTo;
				var scheduleEndDateTimeFrom = us.JobFilter.ScheduleEndDateTimeFrom;
				var scheduleEndDateTimeTo = us.JobFilter.ScheduleEndDateTimeTo;

				// The two tab flags are always sent as opposites, so exactly one of them is true.
				bool isAvailableJobTab = us.IsAvailableJobTab;
				bool isMyJobTab = !isAvailableJobTab;

				var jobResponse = await mApiService.GetJobs(status, searchText, mCurrentPage, 10, routeID,
					equipmentID, locationID, typeOfWorkID, typeOfServiceID, typeOfProblemID, causeOfProblemID, resolutionID, description,
					actualStartDateTimeFrom, actualStartDateTimeTo, actualEndDateTimeFrom, actualEndDateTimeTo,
					scheduleStartDateTimeFrom, scheduleStartDateTimeTo, scheduleEndDateTimeFrom, scheduleEndDateTimeTo, isAvailableJobTab, isMyJobTab);
				
				// Clearing happens after the await, so the old list stays visible while the
				// request runs. A first load clears the list even when the response is null.
				if (isFirstLoad)
				{
					Jobs.Clear();
				}
				
				if (jobResponse != null)
				{
					if (jobResponse.List != null && jobResponse.List.Count > 0)
					{
						var jobItems = jobResponse.List.Select(item => 
							{ 
								return new JobItemViewModel(item);
							});

						Jobs.AddRange(jobItems);
					}
					else
					{
						// The "No Job Found" toast appears only when page 1 is empty. An empty
						// later page shows nothing.
						if (mCurrentPage == 1)
						{
							mMessageboxService.ShowToast("No Job Found", 1500);
						}
					}

					// Values from the server replace the local ones, and missing values default to
					// 1. If both are null, both counters become 1 and LoadMore stops.
					mTotalPage = (int)(jobResponse.TotalPage ?? 1);
					mCurrentPage = (int)(jobResponse.CurrentPage ?? 1);

					if (hasProgress)
					{
						mPlatformService.HideNetworkIndicator();
						mProgressService.HideProgress();
					}

					return true;
				}
			} 
			catch (SessionExpiredException sEx) 
			{
				HandleSessionExpiredAsync();
			}

			// Shared exit for a null response and for session expiry.
			if (hasProgress)
			{
				mPlatformService.HideNetworkIndicator();
				mProgressService.HideProgress();
			}
			return false;
		}

		#region Messaging

		/// <summary>
		/// UnRegisterMessengers uses this token to remove the subscription. It is null when no
		/// subscription is active.
		/// </summary>
		MvxSubscriptionToken subscriptionToken;

		public void RegisterMessengers ()
		{
			// Messages arrive on the main thread, so the handler can change the bound Jobs
			// collection directly.
			subscriptionToken = Mvx.Resolve<IMvxMessenger>().SubscribeOnMainThread<UpdateDataMessage<Job>>(HandleAppStateActionAsync);
		}

		private async void HandleAppStateActionAsync(UpdateDataMessage<Job> obj)
		{
			switch (obj.Type)
			{
				case UpdateType.Add:
					// An added job goes to the end of the current list, with no reload or
					// reordering.
					Jobs.Add(new JobItemViewModel(obj.Data));
					break;
				case UpdateType.Refresh:
					// A Refresh message clears the search text and waits 500 ms when progress is
					// requested. When MetaData is non-empty it also replaces the filter with a
					// default one. It then reloads page 1.
					SearchText = string.Empty;
					if (obj.HasProgress)
					{
						await Task.Delay(500);
					}

					if (!string.IsNullOrEmpty(obj.MetaData))
					{
						SearchText = string.Empty;
						us.JobFilter = new JobFilter();
					}

					await GetJobsData(obj.HasProgress);
					break;
			}
		}

		public void UnRegisterMessengers()
		{
			if (subscriptionToken != null)
			{
				Mvx.Resolve<IMvxMessenger>().Unsubscribe<UpdateDataMessage<Job>>(subscriptionToken);
				// The token is cleared so a second call does nothing.
				subscriptionToken = null;
			}
		}

		#endregion
	}
}

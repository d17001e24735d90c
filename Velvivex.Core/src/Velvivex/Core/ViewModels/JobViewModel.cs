/*
 * Shows a paged list of jobs, fetched page by page from the API service using the search text and
 * the filter values kept in the cache service, and wraps each job in a JobItemViewModel held in
 * Jobs. Initialize subscribes to job update messages, waits briefly, then loads page one. The
 * refresh and search commands reset paging and reload, and LoadMore moves to the next page.
 * mTotalPage and mCurrentPage are shared by GetJobsData, LoadMore and LoadJobsAsync, and each
 * successful fetch overwrites them with the server's values. Tapping a job fetches its full record
 * and navigates to CreateJobViewModel.
 */
using Velvivex.Core.Helpers;
using Velvivex.Core.Messengers;
using Velvivex.Core.Models;
using Velvivex.Core.Services;
using Velvivex.Core.ViewModels.Items;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Velvivex.Core.ViewModels
{
    public class JobViewModel : BaseSubViewModel
    {
        /// <summary>
        /// Page counters start at 1: GetJobsData resets both to 1, and each successful response
        /// then replaces them.
        /// </summary>
        private int mTotalPage;
        private int mCurrentPage;
        private string mSearchText;
        private MvxObservableCollection<JobItemViewModel> mJobs = new MvxObservableCollection<JobItemViewModel>();
        private MvxCommand mRefreshClickCommand;
        private MvxCommand mSearchClickCommand;
        private MvxCommand<JobItemViewModel> mJobItemClickCommand;
        /// <summary>
        /// Kept so that UnRegisterMessengers can unsubscribe. It is null while no subscription is
        /// held.
        /// </summary>
        private MvxSubscriptionToken subscriptionToken;

        // Constructor
        public JobViewModel(IMvxNavigationService navigationService,
            IMessageboxService messageboxService,
            IPlatformService platformService,
            IProgressService progressService,
            IApiService apiService,
            ICacheService cacheService) : base(navigationService, messageboxService, platformService, progressService, apiService, cacheService)
        {
        }

        // Properties
        public IJobView View { get; set; }

        public MvxObservableCollection<JobItemViewModel> Jobs
        {
            get
            {
                return mJobs;
            }
            set
            {
                // Replacing the collection raises a change notification for Jobs, while the code
                // below changes the existing collection in place with Clear, Add and AddRange.
                mJobs = value;
                RaisePropertyChanged("Jobs");
            }
        }

        public string SearchText
        {
            get
            {
                return mSearchText;
            }
            set
            {
                mSearchText = value;
                RaisePropertyChanged("SearchText");
            }
        }

        // Override Method
        public async override Task Initialize()
        {
            await base.Initialize();
            // Subscribing before the first load lets Add and Refresh messages reach the list even
            // while page one is still loading.
            RegisterMessengers();


            await Task.Delay(500);
            // The returned task is not awaited, so Initialize finishes before the first page
            // arrives.
            GetJobsData(true);
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // Only Touch unsubscribes here, so on other OS values the subscription outlives the
            // destroyed view.
            if (mPlatformService.OS == OS.Touch)
            {
                UnRegisterMessengers();
            }
            base.ViewDestroy(viewFinishing);
        }

        // Command

        public MvxCommand RefreshClickCommand
        {
            get
            {
                // The command is created on first access and the same instance is returned
                // afterwards.
                return mRefreshClickCommand ?? (mRefreshClickCommand = new MvxCommand(RefreshClick));
            }
        }

        private void RefreshClick()
        {
            GetJobsData(true);
        }

        public MvxCommand SearchClickCommand
        {
            get
            {
                return mSearchClickCommand ?? (mSearchClickCommand = new MvxCommand(SearchClick));
            }
        }

        private void SearchClick()
        {
            // View is null until a view assigns itself, so the keyboard is hidden only when one is
            // attached.
            if (View != null)
            {
                View.HideKeyboard();
            }

            // A search reloads from page 1 using whatever SearchText currently holds.
            GetJobsData(true);
        }

        public MvxCommand<JobItemViewModel> JobItemClickCommand
        {
            get
            {
                return mJobItemClickCommand ?? (mJobItemClickCommand = new MvxCommand<JobItemViewModel>(JobItemClick));
            }
        }

        private async void JobItemClick(JobItemViewModel item)
        {
            // When offline, the user gets a toast and no request or progress indicator is started.
            if (!NetworkConnectivity.HasInternetAccess)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.");
                return;
            }

            mPlatformService.ShowNetworkIndicator();
            mProgressService.ShowProgress();

            try
            {
                // Navigation happens only when GetJob returns a non-null Job; otherwise the
                // indicators are simply hidden below.
                if (await mApiService.GetJob(item.Job.ObjectID) is Job data)
                {
                    await mNavigationService.Navigate<CreateJobViewModel, Job>(data);
                }
            }
            catch (Exceptions.SessionExpiredException)
            {
                // Called without awaiting, so the indicators below are hidden straight away.
                HandleSessionExpiredAsync();
            }

            // These run after both the normal path and the session-expiry catch.
            mPlatformService.HideNetworkIndicator();
            mProgressService.HideProgress();
        }
        // Private Method

        private async Task GetJobsData(bool hasProgress = true)
        {
            // Checking here means the page counters stay untouched when offline.
            if (!NetworkConnectivity.HasInternetAccess)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.");
                return;
            }

            mTotalPage = 1;
            // Passing isFirstLoad true makes LoadJobsAsync clear Jobs before adding page 1.
            mCurrentPage = 1;
            await LoadJobsAsync(hasProgress, true);
        }

        public async Task LoadMore()
        {
            // Example: after a response with TotalPage 3 and CurrentPage 3 this returns at once.
            // Before any response, both counters are 1, so nothing loads either.
            if (mCurrentPage == mTotalPage)
            {
                // Nothing left to download
                return;
            }

            // Example: with current page 2 and total 3, page 3 is requested. If that fails
            // (offline, null response or expired session), the counter goes back to 2, so the next
            // call retries page 3.
            mCurrentPage++;
            if (!await LoadJobsAsync(true, false))
            {
                mCurrentPage--;
            }
        }

        /// <summary>
        /// Returns true only when the API gives a non-null response. It returns false when offline,
        /// when the response is null, or when the session has expired.
        /// </summary>
        private async Task<bool> LoadJobsAsync(bool hasProgress = true, bool isFirstLoad = false)
        {
            if (!NetworkConnectivity.HasInternetAccess)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.");
                return false;
            }

            if (hasProgress)
            {
                mPlatformService.ShowNetworkIndicator();
                mProgressService.ShowProgress();
            }

            try
            {
                if (mCacheService.JobFilter == null)
                {
                    // A default filter is created lazily, so the reads below always have an
                    // object.
                    mCacheService.JobFilter = new JobFilter();
                }

                string status = mCacheService.JobFilter.Status;
                string searchText = SearchText;
                string route = mCacheService.JobFilter.RouteID;
                string equipment = mCacheService.JobFilter.EquipmentID;
                string location = mCacheService.JobFilter.LocationID;
                string typeOfWork = mCacheService.JobFilter.TypeOfWorkID;
                string typeOfService = mCacheService.JobFilter.TypeOfServiceID;
                string typeOfProblem = mCacheService.JobFilter.TypeOfProblemID;
                string causeOfProblem = mCacheService.JobFilter.CauseOfProblemID;
                string resolution = mCacheService.JobFilter.ResolutionID;
                string description = mCacheService.JobFilter.Description;
                var actualStartDateTimeFrom = mCacheService.JobFilter.ActualStartDateTimeFrom;
                var actualStartDateTimeTo = mCacheService.JobFilter.ActualStartDateTimeTo;
                var actualEndDateTimeFrom = mCacheService.JobFilter.ActualEndDateTimeFrom;
                var actualEndDateTimeTo = mCacheService.JobFilter.ActualEndDateTimeTo;
                var scheduledStartDateTimeFrom = mCacheService.JobFilter.ScheduleStartDateTimeFrom;
                var scheduledStartDateTimeTo = mCacheService.JobFilter.ScheduleStartDateTimeTo;
                var scheduledEndDateTimeFrom = mCacheService.JobFilter.ScheduleEndDateTimeFrom;
                var scheduledEndDateTimeTo = mCacheService.JobFilter.ScheduleEndDateTimeTo;
                // The tab flag picks between "my jobs" and "completed jobs"; exactly one of the
                // two values sent is true.
                bool isMyjobs = mCacheService.IsAvailableJobTab;
                bool isCompletedJobs = !isMyjobs;

                // The page size is fixed at 10, and mCurrentPage is sent as the page number.
                BaseListResponse<Job> data = await mApiService.GetJobs(
                    status,
                    searchText,
                    mCurrentPage,
                    10,
                    route,
                    equipment,
                    location,
                    typeOfWork,
                    typeOfService,
                    typeOfProblem,
                    causeOfProblem,
                    resolution,
                    description,
                    actualStartDateTimeFrom,
                    actualStartDateTimeTo,
                    actualEndDateTimeFrom,
                    actualEndDateTimeTo,
                    scheduledStartDateTimeFrom,
                    scheduledStartDateTimeTo,
                    scheduledEndDateTimeFrom,
                    scheduledEndDateTimeTo,
                    isMyjobs,
                    isCompletedJobs);

                if (isFirstLoad)
                {
                    // Clearing happens after the response arrives, so old rows stay visible during
                    // the request; on a first load they are cleared even when the response is
                    // null.
                    Jobs.Clear();
                }

                if (data != null)
                {
                    if (data.List != null && data.List.Count > 0)
                    {
                        var jobs = data.List.Select(item => new JobItemViewModel(item));
                        Jobs.AddRange(jobs);
                    }
                    else
                    {
                        // The "No Job Found" toast shows only for page 1; an empty later page adds
                        // nothing and shows nothing.
                        if (mCurrentPage == 1)
                        {
                            // First Page with no data
                            mMessageboxService.ShowToast("No Job Found");
                        }
                    }

                    // Missing server values default to 1. For example, a response without
                    // TotalPage makes LoadMore stop after this page.
                    mTotalPage = (int)(data.TotalPage ?? 1);
                    mCurrentPage = (int)(data.CurrentPage ?? 1);

                    if (hasProgress)
                    {
                        mPlatformService.HideNetworkIndicator();
                        mProgressService.HideProgress();
                    }
                    return true;
                }
            }
            catch (Exceptions.SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }

            // Reached when the response is null or the session has expired.
            if (hasProgress)
            {
                mPlatformService.HideNetworkIndicator();
                mProgressService.HideProgress();
            }
            return false;
        }

        public void RegisterMessengers()
        {
            // The handler runs on the main thread, so it can change Jobs directly.
            subscriptionToken = Mvx.IoCProvider.Resolve<IMvxMessenger>().SubscribeOnMainThread<UpdateDataMessage<Job>>(HandleAppStateActionAsync);
        }

        private async void HandleAppStateActionAsync(UpdateDataMessage<Job> obj)
        {
            switch (obj.Type)
            {
                case UpdateType.Add: //when finish create job
                    {
                        // The new job is appended at the end without a reload, and the page
                        // counters are left unchanged.
                        Jobs.Add(new JobItemViewModel(obj.Data));
                        break;
                    }
                case UpdateType.Refresh: //when background service receive message
                    {
                        // Clearing the search first keeps the refreshed list from being narrowed
                        // by an old search term.
                        SearchText = string.Empty;
                        if (obj.HasProgress)
                        {
                            // The delay happens only when a progress indicator will be shown.
                            await Task.Delay(500);
                        }

                        // A non-empty MetaData also resets the cached filter to its defaults, so
                        // the reload returns an unfiltered list.
                        if (!string.IsNullOrEmpty(obj.MetaData))
                        {
                            SearchText = string.Empty;
                            mCacheService.JobFilter = new JobFilter();
                        }

                        // Awaited so the message handler finishes only after page 1 has been
                        // reloaded and the list rebuilt.
                        await GetJobsData(obj.HasProgress);
                        break;
                    }
            }
        }

        public void UnRegisterMessengers()
        {
            if (subscriptionToken != null)
            {
                // Setting the token to null makes repeated calls do nothing.
                Mvx.IoCProvider.Resolve<IMvxMessenger>().Unsubscribe<UpdateDataMessage<Job>>(subscriptionToken);
                subscriptionToken = null;
            }
        }
    }
}

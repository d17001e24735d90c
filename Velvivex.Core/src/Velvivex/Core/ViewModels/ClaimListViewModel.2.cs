/*
 * Paged, searchable list of claims. Initialize subscribes to claim update messages, waits half a
 * second and then loads page 1. Refresh, search and Refresh messages all go through GetClaimsData,
 * which clears the list and resets paging before LoadClaimsAsync fetches a page, while LoadMore
 * requests the next page and appends it. The server's response overwrites mCurrentPage and
 * mTotalPage after each successful fetch. The claim filter lives in the cache service, so it is
 * shared with whatever sets it. Tapping a claim fetches its details and opens CreateClaimViewModel
 * with them.
 */
using velvivex.core.Exceptions;
using velvivex.core.Messengers;
using velvivex.core.Models;
using velvivex.core.Navigation;
using velvivex.core.Services;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using velvivex.core.ViewModels.Items;

namespace velvivex.core.ViewModels
{
    public class ClaimListViewModel : BaseSubViewModel
    {
        /// <summary>
        /// Both counters are 0 until the first GetClaimsData sets them to 1, and LoadMore stops
        /// whenever the two are equal.
        /// </summary>
        int mTotalPage;
        int mCurrentPage;

        public ClaimListViewModel(IMvxNavigationService navigationService,
                                  IMessageboxService messageboxService,
                                  IPlatformService platformService,
                                  IProgressService progressService,
                                  IApiService apiService,
                                  ICacheService cacheService)
            : base(navigationService, messageboxService, platformService, progressService, apiService, cacheService)
        {
        }

        /// <summary>
        /// This property is optional, and when it is null, searching skips hiding the keyboard.
        /// </summary>
        public IClaimListView View { get; set; }

        MvxObservableCollection<ClaimItemViewModel> mClaims = new MvxObservableCollection<ClaimItemViewModel>();
        public MvxObservableCollection<ClaimItemViewModel> Claims
        {
            get => mClaims;
            set
            {
                mClaims = value;
                RaisePropertyChanged("Claims");
            }
        }

        string mSearchText;
        public string SearchText
        {
            get => mSearchText;
            set
            {
                mSearchText = value;
                RaisePropertyChanged("SearchText");
            }
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            RegisterMessengers();
            await Task.Delay(500);
            GetClaimsData(true);
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // Destroying the view drops the message subscription only on OS.Touch. On other
            // platforms this instance keeps holding the token.
            if (mPlatformService.OS == OS.Touch)
            {
                UnRegisterMessengers();
            }
            base.ViewDestroy(viewFinishing);
        }

        MvxCommand mRefreshClickCommand;
        public MvxCommand RefreshClickCommand
        {
            get
            {
                return mRefreshClickCommand ?? (mRefreshClickCommand = new MvxCommand(RefreshClick));
            }
        }

        void RefreshClick()
        {
            GetClaimsData(true);
        }

        MvxCommand mSearchClickCommand;
        public MvxCommand SearchClickCommand
        {
            get
            {
                return mSearchClickCommand ?? (mSearchClickCommand = new MvxCommand(SearchClick));
            }
        }

        void SearchClick()
        {
            if (View != null)
            {
                View.HideKeyboard();
            }
            GetClaimsData(true);
        }

        MvxCommand<ClaimItemViewModel> mClaimItemClickCommand;
        public MvxCommand<ClaimItemViewModel> ClaimItemClickCommand
        {
            get
            {
                return mClaimItemClickCommand ?? (mClaimItemClickCommand = new MvxCommand<ClaimItemViewModel>(ClaimItemClick));
            }
        }

        async void ClaimItemClick(ClaimItemViewModel claim)
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }

            mPlatformService.ShowNetworkIndicator();
            // When ShowProgress returns false, the tap is dropped without fetching anything.
            if (!mProgressService.ShowProgress())
            {
                return;
            }

            try
            {
                var claimDetail = await mApiService.GetClaim(claim.Claim.ObjectID);
                if (claimDetail != null)
                {
                    // The navigation is awaited, so the indicators below are hidden only after it
                    // completes.
                    await mNavigationService.Navigate<CreateClaimViewModel, BriefClaim>(claimDetail);
                }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }

            mPlatformService.HideNetworkIndicator();
            mProgressService.HideProgress();
        }

        async void GetClaimsData(bool hasProgress = true)
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }

            // The connectivity check runs first, so a refresh while offline keeps the existing
            // list instead of clearing it.
            Claims.Clear();
            mTotalPage = 1;
            mCurrentPage = 1;
            await LoadClaimsAsync(hasProgress);
        }

        public async Task LoadMore()
        {
            // For example, at page 3 of 3 nothing happens, while at page 2 of 3 page 3 is
            // requested.
            if (mCurrentPage == mTotalPage)
            {
                return;
            }

            mCurrentPage++;
            Mvx.Trace("Page: " + mCurrentPage.ToString());
            if (!await LoadClaimsAsync(true))
            {
                // On failure the counter is rolled back, so the next LoadMore requests the same
                // page again.
                mCurrentPage--;
            }
        }

        async Task<bool> LoadClaimsAsync(bool hasProgress = true)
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
                // Creating the filter lazily gives GetClaims a non-null filter even before any
                // filter has been set.
                if (mCacheService.ClaimFilter == null)
                {
                    mCacheService.ClaimFilter = new ClaimFilter();
                }

                // This requests ten claims per page. Results are appended, so earlier pages stay
                // in the list.
                var response = await mApiService.GetClaims(mCacheService.ClaimFilter.Status, SearchText, mCacheService.ClaimFilter.FromDateTime, mCacheService.ClaimFilter.EndDateTime, mCurrentPage, 10);
                if (response != null)
                {
                    if (response.List != null && response.List.Count > 0)
                    {
                        foreach (var item in response.List)
                        {
                            Claims.Add(new ClaimItemViewModel(item));
                        }
                    }
                    else if (mCurrentPage == 1)
                    {
                        // Only an empty first page shows the no-results toast, and an empty later
                        // page adds nothing without any message.
                        mMessageboxService.ShowToast("No Claim Found", 1500);
                    }

                    // The server's nullable page numbers are truncated to int, with 1 used when a
                    // value is missing: TotalPage 4.0 gives 4, and null gives 1. Overwriting
                    // mCurrentPage keeps local paging in line with the page the server actually
                    // returned.
                    mTotalPage = (int)(response.TotalPage ?? 1f);
                    mCurrentPage = (int)(response.CurrentPage ?? 1f);

                    if (hasProgress)
                    {
                        mPlatformService.HideNetworkIndicator();
                        mProgressService.HideProgress();
                    }
                    // The method returns true only when a response arrived. A null response or an
                    // expired session falls through to hide the indicators and return false.
                    return true;
                }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }

            // The indicators are hidden only if this call showed them, so a call with hasProgress
            // false never touches them.
            if (hasProgress)
            {
                mPlatformService.HideNetworkIndicator();
                mProgressService.HideProgress();
            }
            return false;
        }

        MvxSubscriptionToken subscriptionToken;
        public void RegisterMessengers()
        {
            // The handler runs on the main thread, so its changes to Claims happen there. With
            // MvxReference.Weak, keeping the token in a field keeps the subscription alive while
            // this instance holds it.
            subscriptionToken = Mvx.Resolve<IMvxMessenger>().SubscribeOnMainThread<UpdateDataMessage<BriefClaim>>(HandleAppStateActionAsync, MvxReference.Weak, null);
        }

        async void HandleAppStateActionAsync(UpdateDataMessage<BriefClaim> obj)
        {
            // Add appends the message's claim without reloading. Refresh clears the search text
            // and reloads page 1, first pausing 500 ms when progress is requested. Other update
            // types are ignored.
            switch (obj.Type)
            {
                case UpdateType.Add:
                    Claims.Add(new ClaimItemViewModel(obj.Data));
                    break;
                case UpdateType.Refresh:
                    SearchText = string.Empty;
                    if (obj.HasProgress)
                    {
                        await Task.Delay(500);
                    }
                    GetClaimsData(obj.HasProgress);
                    break;
            }
        }

        public void UnRegisterMessengers()
        {
            // The null check makes repeated calls harmless, and clearing the token lets
            // RegisterMessengers subscribe again.
            if (subscriptionToken != null)
            {
                Mvx.Resolve<IMvxMessenger>().Unsubscribe<UpdateDataMessage<BriefClaim>>(subscriptionToken);
                subscriptionToken = null;
            }
        }
    }
}

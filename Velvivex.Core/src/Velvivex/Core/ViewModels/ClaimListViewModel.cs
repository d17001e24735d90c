/*
 * Shows a paged list of claims from the API and keeps it in step with claim update messages sent
 * elsewhere in the app. Initialize subscribes to those messages, pauses, then calls GetClaimsData,
 * which empties the list, resets paging to page 1 and calls LoadClaimsAsync. LoadClaimsAsync reads
 * the shared cached filter and the search text and appends one page of results. LoadMore moves the
 * page counter forward and reuses the same loader, moving the counter back if the load fails.
 * Tapping an item fetches the full claim and navigates to the claim editor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Velvivex.Core.Exceptions;
using Velvivex.Core.Helpers;
using Velvivex.Core.Messengers;
using Velvivex.Core.Models;
using Velvivex.Core.Services;
using Velvivex.Core.ViewModels.Items;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;

namespace Velvivex.Core.ViewModels
{
    public class ClaimListViewModel : BaseSubViewModel
    {
        #region Members
        /// <summary>
        /// Both page counters are overwritten from the server's reply after each successful load,
        /// and LoadMore stops once they are equal.
        /// </summary>
        int mTotalPage;
        int mCurrentPage;

        string mSearchText;

        MvxCommand mRefreshClickCommand;
        MvxCommand mSearchClickCommand;
        MvxCommand<ClaimItemViewModel> mClaimItemClickCommand;
        MvxObservableCollection<ClaimItemViewModel> mClaims = new MvxObservableCollection<ClaimItemViewModel>();
        /// <summary>
        /// Kept so UnRegisterMessengers can unsubscribe; it is null when no subscription is active.
        /// </summary>
        MvxSubscriptionToken subscriptionToken;
        #endregion

        #region Constructors
        public ClaimListViewModel(IMvxNavigationService navigationService, IMessageboxService messageboxService, IPlatformService platformService
            , IProgressService progressService, IApiService apiService, ICacheService cacheService)
            : base(navigationService, messageboxService, platformService, progressService, apiService, cacheService)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Set from outside and used only to hide the keyboard on search, so it may be null.
        /// </summary>
        public IClaimListView View { get; set; }

        public MvxObservableCollection<ClaimItemViewModel> Claims
        {
            get { return mClaims; }
            set
            {
                mClaims = value;
                RaisePropertyChanged(() => Claims);
            }
        }

        public string SearchText
        {
            get { return mSearchText; }
            set
            {
                mSearchText = value;
                RaisePropertyChanged(() => SearchText);
            }
        }
        #endregion

        #region Methods Override
        public override async Task Initialize()
        {
            await base.Initialize();
            // Register messengers
            RegisterMessengers();

            // GetClaimsData is async void, so the first load is not awaited and Initialize
            // finishes before any claims arrive.
            await Task.Delay(500);
            GetClaimsData();
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // The subscription is removed only on the Touch platform; on other platforms it
            // remains after the view is destroyed.
            if (mPlatformService.OS == OS.Touch)
            {
                // Un register messengers
                UnRegisterMessengers();
            }

            base.ViewDestroy(viewFinishing);
        }

        /// <summary>
        /// Restarts from page 1. The connectivity check comes before Clear so the current list is
        /// kept when the load would be refused anyway.
        /// </summary>
        private async void GetClaimsData(bool hasProgress = true)
        {
            if (!NetworkConnectivity.HasInternetAccess)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.");
                return;
            }

            // LoadClaimsAsync only appends, so the list must be emptied and paging reset before a
            // fresh load.
            Claims.Clear();
            mTotalPage = 1;
            mCurrentPage = 1;
                        
            await LoadClaimsAsync(hasProgress);
        }

        private void InitChildVMs()
        {
            var vmLoader = Mvx.IoCProvider.Resolve<IMvxViewModelLoader>();
        }
        #endregion

        #region Methods Commands

        public MvxCommand RefreshClickCommand
        {
            get
            {
                return mRefreshClickCommand ?? (mRefreshClickCommand = new MvxCommand(RefreshClick));
            }
        }
        private void RefreshClick()
        {
            GetClaimsData();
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
            if (View != null)
            {
                View.HideKeyboard();
            }

            GetClaimsData();
        }

        /// <summary>
        /// Example: with current page 2 of 3, this requests page 3. If the load returns false (no
        /// network, null response or expired session), the counter goes back to 2, so the next call
        /// retries page 3.
        /// </summary>
        public async Task LoadMore()
        {
            if (mCurrentPage == mTotalPage)
            {
                return;
            }

            mCurrentPage++;
            if (!await LoadClaimsAsync())
            {
                mCurrentPage--;
            }
        }

        public MvxCommand<ClaimItemViewModel> ClaimItemClickCommand
        {
            get
            {
                return mClaimItemClickCommand ?? (mClaimItemClickCommand = new MvxCommand<ClaimItemViewModel>(ClaimItemClick));
            }
        }
        /// <summary>
        /// Fetches the full claim by the tapped item's ObjectID and navigates only when the API
        /// returns one. The indicators are hidden after the awaited navigation returns.
        /// </summary>
        private async void ClaimItemClick(ClaimItemViewModel claim)
        {
            if (!NetworkConnectivity.HasInternetAccess)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.");
                return;
            }

            mPlatformService.ShowNetworkIndicator();
            mProgressService.ShowProgress();

            try
            {
                BriefClaim cl = await mApiService.GetClaim(claim.Claim.ObjectID);
                if (cl != null)
                {
                    await mNavigationService.Navigate<CreateClaimViewModel, BriefClaim>(cl);
                }
            }
            catch (SessionExpiredException)
            {
                // This call is not awaited, so the indicators below are hidden without waiting for
                // it.
                HandleSessionExpiredAsync();
            }
            mPlatformService.HideNetworkIndicator();
            mProgressService.HideProgress();
        }

        // Async and get Claims from API
        private async Task<bool> LoadClaimsAsync(bool hasProgress = true)
        {
            // Returns true only when the API gives a non-null response. Every other outcome
            // returns false, which LoadMore uses to undo its page increment.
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
                // The filter is created lazily on the cache service, so the filter other code
                // stores there is the one used for the query.
                if (mCacheService.ClaimFilter == null)
                {
                    mCacheService.ClaimFilter = new ClaimFilter();
                }

                var filter = mCacheService.ClaimFilter;

                // Get Claims from API
                var response = await mApiService.GetClaims(filter.Status, SearchText,
                    filter.FromDateTime, filter.EndDateTime, mCurrentPage);

                if (response != null)
                {
                    if (response.List != null && response.List.Count > 0)
                    {
                        foreach (BriefClaim item in response.List)
                        {
                            Claims.Add(new ClaimItemViewModel(item));
                        }
                    }
                    else
                    {
                        // The toast appears only for an empty first page, so an empty page reached
                        // through LoadMore shows no message.
                        if(mCurrentPage == 1)
                        {
                            mMessageboxService.ShowToast("No Claim Found");
                        }
                    }

                    // TotalPage and CurrentPage are nullable floats. A missing value becomes 1,
                    // and the cast truncates, so 3.0 becomes 3.
                    mTotalPage = (int)(response.TotalPage ?? (float)1);
                    mCurrentPage = (int)(response.CurrentPage ?? (float)1);

                    // The indicators are hidden here because this path returns early. The block
                    // below covers a null response and an expired session.
                    if (hasProgress)
                    {
                        mPlatformService.HideNetworkIndicator();
                        mProgressService.HideProgress();
                    }
                    return true;
                }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }

            if (hasProgress)
            {
                mPlatformService.HideNetworkIndicator();
                mProgressService.HideProgress();
            }
            return false;
        }
        #endregion

        #region Handle Messenger
        public void RegisterMessengers()
        {
            // The handler runs on the main thread, so it can change the bound Claims collection
            // directly.
            subscriptionToken = Mvx.IoCProvider.Resolve<IMvxMessenger>().SubscribeOnMainThread<UpdateDataMessage<BriefClaim>>(HandleAppStateActionAsync);
        }

        /// <summary>
        /// Add appends the message's claim without reloading. Refresh clears the search text and
        /// reloads from page 1, pausing 500 ms only when progress will be shown. Other update types
        /// are ignored.
        /// </summary>
        private async void HandleAppStateActionAsync(UpdateDataMessage<BriefClaim> obj)
        {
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
            if (subscriptionToken != null)
            {
                Mvx.IoCProvider.Resolve<IMvxMessenger>().Unsubscribe<UpdateDataMessage<BriefClaim>>(subscriptionToken);
                // Cleared so that a second call does nothing.
                subscriptionToken = null;
            }
        }
        #endregion
    }
}

/*
 * Drives a weekly claims list. GetClaimsData resets paging and clears the list, LoadClaimsAsync
 * fetches one page using the shared claim filter and the search text, and LoadMore advances the
 * page counter for incremental loading. mCurrentPage and mTotalPage are shared state, overwritten
 * from each server response, so LoadMore depends on the last reply. A messenger subscription made
 * in Initialize lets other screens append a claim or force a reload, and tapping an item fetches
 * the full claim before opening the claim editor.
 */
using Velvivex.Core.Exceptions;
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
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Velvivex.Core.ViewModels
{
    /// <summary>
    /// Paged, searchable claim list filtered by the shared mCacheService.ClaimFilter. Pages load one
    /// at a time through LoadMore, and refresh messages from other screens reload from page 1.
    /// </summary>
    public class WeeklyClaimsViewModel : BaseSubViewModel
    {
        private string mSearchText;
        private int mTotalPage;
        private int mCurrentPage;
        private MvxObservableCollection<ClaimItemViewModel> mClaims = new MvxObservableCollection<ClaimItemViewModel>();
        private MvxCommand mRefreshClickCommand;
        private MvxCommand mSearchClickCommand;
        private MvxCommand<ClaimItemViewModel> mClaimItemClickCommand;
        /// <summary>
        /// Held so UnRegisterMessengers can unsubscribe; null while not subscribed.
        /// </summary>
        private MvxSubscriptionToken subscriptionToken;

        public WeeklyClaimsViewModel(IMvxNavigationService navigationService,
          IMessageboxService messageboxService,
          IPlatformService platformService,
          IProgressService progressService,
          IApiService apiService,
          ICacheService cacheService)
          : base(navigationService, messageboxService, platformService, progressService, apiService, cacheService)
        {
        }

        /// <summary>
        /// Optional; when set, SearchClick uses it to hide the keyboard.
        /// </summary>
        public IWeeklyClaimsView View { get; set; }

        public MvxObservableCollection<ClaimItemViewModel> Claims
        {
            get => mClaims;
            set
            {
                mClaims = value;
                RaisePropertyChanged(() => Claims);
            }
        }
        public string SearchText
        {
            get => mSearchText;
            set
            {
                mSearchText = value;
                RaisePropertyChanged(() => SearchText);
            }
        }

        /// <summary>
        /// Subscribes before the 500 ms delay and the first load, which is started but not awaited,
        /// so Initialize completes before claims arrive.
        /// </summary>
        public override async System.Threading.Tasks.Task Initialize()
        {
            await base.Initialize();

            RegisterMessengers();
            await System.Threading.Tasks.Task.Delay(500);
            GetClaimsData(true);
        }

        /// <summary>
        /// Unsubscribes only when the platform reports OS.Touch; on other platforms the
        /// subscription stays registered after the view is destroyed.
        /// </summary>
        public override void ViewDestroy(bool viewFinishing = true)
        {
            if (mPlatformService.OS == OS.Touch)
            {
                UnRegisterMessengers();
            }
            base.ViewDestroy(viewFinishing);
        }

        #region Commands
        public MvxCommand RefreshClickCommand
        {
            get
            {
                return mRefreshClickCommand
                    ?? (mRefreshClickCommand = new MvxCommand(RefreshClick));
            }
        }
        private void RefreshClick()
        {
            GetClaimsData(true);
        }

        public MvxCommand SearchClickCommand
        {
            get
            {
                return mSearchClickCommand
                    ?? (mSearchClickCommand = new MvxCommand(SearchClick));
            }
        }
        /// <summary>
        /// Reloads from page 1 with the current SearchText after hiding the keyboard.
        /// </summary>
        private void SearchClick()
        {
            if (View != null)
            {
                View.HideKeyboard();
            }
            GetClaimsData(true);
        }



        public MvxCommand<ClaimItemViewModel> ClaimItemClickCommand
        {
            get
            {
                return mClaimItemClickCommand
                    ?? (mClaimItemClickCommand = new MvxCommand<ClaimItemViewModel>(ClaimItemClick));
            }
        }
        /// <summary>
        /// The tapped item holds only a list entry, so the full claim is fetched by ObjectID and
        /// passed to CreateClaimViewModel; a null response skips navigation. Progress is hidden
        /// after navigation completes or after the session-expired case is handled.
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
                var claim1 = await mApiService.GetClaim(claim.Claim.ObjectID);
                if (claim1 != null)
                {
                    await mNavigationService.Navigate<CreateClaimViewModel, BriefClaim>(claim1);
                }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }

            mPlatformService.HideNetworkIndicator();
            mProgressService.HideProgress();
        }
        #endregion
        #region Functions
        /// <summary>
        /// Starts a fresh search: the list is cleared and both counters reset to 1 before
        /// LoadClaimsAsync fills page 1. When offline, the current list is left untouched.
        /// </summary>
        private async void GetClaimsData(bool hasProgress = true)
        {
            if (!NetworkConnectivity.HasInternetAccess)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.");
                return;
            }

            Claims.Clear();
            mTotalPage = 1; mCurrentPage = 1;
            await LoadClaimsAsync(hasProgress);
        }

        private void InitChildVMs()
        {
            var loader = Mvx.IoCProvider.Resolve<IMvxViewModelLoader>();
        }

        /// <summary>
        /// Does nothing once the last page is loaded. The counter moves forward before the request
        /// because LoadClaimsAsync reads it, and rolls back on failure so the same page is retried
        /// later. For example, with page 2 of 3 loaded it requests page 3, and if that fails
        /// mCurrentPage returns to 2.
        /// </summary>
        public async System.Threading.Tasks.Task LoadMore()
        {
            if (mCurrentPage == mTotalPage) return;

            mCurrentPage++;
            if (!await LoadClaimsAsync(true))
            {
                mCurrentPage--;
            }
        }

        /// <summary>
        /// Returns true only when the API returns a result; being offline, a null result or an
        /// expired session all give false. The claim filter is created on the shared cache service
        /// if missing, so later screens see the same default filter.
        /// </summary>
        private async System.Threading.Tasks.Task<bool> LoadClaimsAsync(bool hasProgress = true)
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
                if (mCacheService.ClaimFilter is null)
                {
                    mCacheService.ClaimFilter = new ClaimFilter();
                }

                var result = await mApiService.GetClaims(mCacheService.ClaimFilter.Status
                    , SearchText, mCacheService.ClaimFilter.FromDateTime, mCacheService.ClaimFilter.EndDateTime, mCurrentPage);
                if (result != null)
                {
                    if (result.List != null && result.List.Count > 0)
                    {
                        foreach (var item in result.List)
                        {
                            Claims.Add(new ClaimItemViewModel(item));
                        }
                    }
                    else
                    {
                        // The toast appears only for an empty first page; an empty later page is
                        // silent.
                        if (mCurrentPage == 1)
                        {
                            mMessageboxService.ShowToast("No Claim Found");
                        }
                    }

                    // Paging state comes from the response, each value defaulting to 1 when
                    // absent. When both are missing, current and total both become 1 and LoadMore
                    // stops.
                    mTotalPage = (int)(result.TotalPage.HasValue ? result.TotalPage.Value : 1);
                    mCurrentPage = (int)(result.CurrentPage.HasValue ? result.CurrentPage.Value : 1);

                    // The success path hides progress here before returning, so the hide after the
                    // catch covers only the null-result and session-expired paths.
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

        public void RegisterMessengers()
        {
            subscriptionToken = Mvx.IoCProvider.Resolve<IMvxMessenger>().SubscribeOnMainThread<UpdateDataMessage<BriefClaim>>(HandleAppStateActionAsync);
        }

        /// <summary>
        /// Add appends the message's claim at the end of the list without a reload. Refresh clears
        /// the search text and reloads from page 1, waiting 500 ms first when the message asks for
        /// progress. Other update types are ignored.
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
                        await System.Threading.Tasks.Task.Delay(500);
                    }
                    GetClaimsData(hasProgress: obj.HasProgress);
                    break;
            }
        }

        /// <summary>
        /// Clearing the token makes a second call do nothing.
        /// </summary>
        public void UnRegisterMessengers()
        {
            if (subscriptionToken != null)
            {
                Mvx.IoCProvider.Resolve<IMvxMessenger>().Unsubscribe<UpdateDataMessage<BriefClaim>>(subscriptionToken);
                subscriptionToken = null;
            }
        }
        #endregion
    }
}

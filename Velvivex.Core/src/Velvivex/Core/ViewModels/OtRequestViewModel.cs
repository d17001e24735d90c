/*
 * Shows a paged list of OT requests loaded from the API service, filtered by a filter kept in the
 * cache service plus the search text. Initialize subscribes to update messages and then loads page
 * 1. Refresh, search and Refresh messages all clear the list and restart from page 1 through
 * GetOTRequestsAsync, while LoadMore appends the next page. mCurrentPage and mTotalPage are shared
 * paging state that each successful load overwrites with the server's values. Tapping an item
 * fetches its full record and navigates to CreateOTRequestViewModel with it.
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
using System;
using System.Threading.Tasks;

namespace Velvivex.Core.ViewModels
{
    public class OtRequestViewModel : BaseSubViewModel
    {
        /// <summary>
        /// Both counters are 0 until the first load, so a LoadMore call before then sees 0 == 0 and
        /// does nothing.
        /// </summary>
        int mTotalPage = 0;
        int mCurrentPage;
        string mSearchText;

        MvxObservableCollection<OtRequestItemViewModel> mOtRequests = new MvxObservableCollection<OtRequestItemViewModel>();

        MvxCommand mRefreshClickCommand;
        MvxCommand<OtRequestItemViewModel> mOtRequestItemClickCommand;
        MvxCommand mSearchClickCommand;

        MvxSubscriptionToken subscriptionToken;

        public OtRequestViewModel(IMvxNavigationService navigationService,
            IMessageboxService messageboxService,
            IPlatformService platformService,
            IProgressService progressService,
            IApiService apiService,
            ICacheService cacheService) : base(navigationService, messageboxService, platformService, progressService, apiService, cacheService)
        {
        }

        public IOtRequestView View { get; set; }

        public MvxObservableCollection<OtRequestItemViewModel> OtRequests
        {
            get => mOtRequests;
            set
            {
                mOtRequests = value;
                RaisePropertyChanged();
            }
        }

        public string SearchText
        {
            get => mSearchText;
            set
            {
                mSearchText = value;
                RaisePropertyChanged();
            }
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            RegisterMessengers();
            await Task.Delay(500);
            // Not awaited, so Initialize completes before the list has loaded.
            GetOTRequestsAsync();
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // The subscription is removed only on OS.Touch; on other platforms the handler stays
            // subscribed after the view is destroyed.
            if (mPlatformService.OS == OS.Touch)
            {
                UnRegisterMessengers();
            }

            base.ViewDestroy(viewFinishing);
        }

        public MvxCommand RefreshClickCommand => mRefreshClickCommand ?? (mRefreshClickCommand = new MvxCommand(RefreshClick));
        private void RefreshClick()
        {
            GetOTRequestsAsync();
        }

        public MvxCommand<OtRequestItemViewModel> OtRequestItemClickCommand => mOtRequestItemClickCommand ?? (mOtRequestItemClickCommand = new MvxCommand<OtRequestItemViewModel>(OtRequestItemClick));
        /// <summary>
        /// Needs internet access, then fetches the full request by the item's ObjectID and
        /// navigates only when the response is non-null.
        /// </summary>
        private async void OtRequestItemClick(OtRequestItemViewModel item)
        {
            if (!NetworkConnectivity.HasInternetAccess)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }

            mPlatformService.ShowNetworkIndicator();
            mProgressService.ShowProgress();

            try
            {
                var response = await mApiService.GetOTRequest(item.OTRequest.ObjectID);
                if (response != null)
                {
                    await mNavigationService.Navigate<CreateOTRequestViewModel, OTRequest>(response);
                }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }

            // Reached after navigation returns, after a null response or after session expiry, so
            // the indicators shown above are hidden in each of these cases.
            mPlatformService.HideNetworkIndicator();
            mProgressService.HideProgress();
        }

        public MvxCommand SearchClickCommand => mSearchClickCommand ?? (mSearchClickCommand = new MvxCommand(SearchClick));
        private void SearchClick()
        {
            // View may be unset, so the keyboard is hidden only when a view is attached.
            View?.HideKeyboard();
            GetOTRequestsAsync();
        }

        /// <summary>
        /// The list is cleared only after the connectivity check passes, so when offline the
        /// existing rows stay and only a toast appears. Paging restarts at page 1 before the load.
        /// </summary>
        private async Task GetOTRequestsAsync(bool hasProgress = true)
        {
            if (!NetworkConnectivity.HasInternetAccess)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }
            OtRequests.Clear();
            mTotalPage = 1;
            mCurrentPage = 1;

            await LoadRequestsAsync(hasProgress);
        }

        /// <summary>
        /// Example: on page 2 of 3 this requests page 3. If that load fails the counter drops back
        /// to 2, so the next call retries page 3 rather than skipping it.
        /// </summary>
        public async Task LoadMore()
        {
            if (mCurrentPage == mTotalPage)
                return;

            mCurrentPage++;
            if (!await LoadRequestsAsync(true))
                mCurrentPage--;
        }

        /// <summary>
        /// Returns true only when the API returns a response. A failed connectivity check, a null
        /// response or session expiry all return false, and LoadMore uses that to roll back its
        /// page counter.
        /// </summary>
        private async Task<bool> LoadRequestsAsync(bool hasProgress = true)
        {
            if (!NetworkConnectivity.HasInternetAccess)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return false;
            }
            if (hasProgress)
            {
                mPlatformService.ShowNetworkIndicator();
                mProgressService.ShowProgress();
            }

            try
            {
                // Creates an empty filter on first use so the property reads below never hit a
                // null filter.
                if (mCacheService.OTRequestFilter == null)
                    mCacheService.OTRequestFilter = new OTRequestFilter();
                // Maps the cached type code to the API's number: "PH" is 0, "O" is 1, "R" is 2 and
                // "OT" is 3. An empty or unknown code leaves it null.
                int? OTType = null;
                if (!string.IsNullOrEmpty(mCacheService.OTRequestFilter.OTType))
                {
                    switch (mCacheService.OTRequestFilter.OTType)
                    {
                        case "PH":
                            OTType = 0;
                            break;
                        case "O":
                            OTType = 1;
                            break;
                        case "R":
                            OTType = 2;
                            break;
                        case "OT":
                            OTType = 3;
                            break;
                        default:
                            break;
                    }
                }

                // Requests one page of 10 items for mCurrentPage.
                var response = await mApiService.GetOTRequests(mCacheService.OTRequestFilter.FromDateTime,
                                                               mCacheService.OTRequestFilter.EndDateTime,
                                                               SearchText,
                                                               mCacheService.OTRequestFilter.Status,
                                                               mCacheService.OTRequestFilter.JobTypeID,
                                                               mCacheService.OTRequestFilter.ReasonForOTID,
                                                               OTType,
                                                               mCurrentPage,
                                                               10);

                if (response != null)
                {
                    if (response.List != null && response.List.Count > 0)
                    {
                        // Items are appended, so successive LoadMore pages accumulate in one list.
                        foreach (var item in response.List)
                        {
                            OtRequests.Add(new OtRequestItemViewModel(item));
                        }
                    }
                    else
                    {
                        // The empty-result toast appears only for page 1; an empty later page is
                        // silent.
                        if (mCurrentPage == 1)
                            mMessageboxService.ShowToast("No OT Request Found", 1500);
                    }


                    // The server's values replace the local counters, and a missing value becomes
                    // 1. For example, TotalPage 3 with CurrentPage 1 lets LoadMore move on to page
                    // 2, while a null TotalPage makes later LoadMore calls stop at page 1.
                    mTotalPage = (int)(response.TotalPage ?? 1);
                    mCurrentPage = (int)(response.CurrentPage ?? 1);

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
            // The token is kept because UnRegisterMessengers needs it to unsubscribe. Handlers run
            // on the main thread, where the bound collection can be changed.
            subscriptionToken = Mvx.IoCProvider.Resolve<IMvxMessenger>().SubscribeOnMainThread<UpdateDataMessage<OTRequest>>(HandleAppStateActionAsync);
        }

        /// <summary>
        /// Add appends the new request at the end without reloading. Refresh clears the search text
        /// and reloads from page 1, showing progress only when the message asks for it.
        /// </summary>
        async void HandleAppStateActionAsync(UpdateDataMessage<OTRequest> obj)
        {
            switch (obj.Type)
            {
                case UpdateType.Add:
                    OtRequests.Add(new OtRequestItemViewModel(new BriefOTRequest(obj.Data)));
                    break;
                case UpdateType.Refresh:
                    SearchText = string.Empty;
                    if (obj.HasProgress)
                        await Task.Delay(500);
                    await GetOTRequestsAsync(obj.HasProgress);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Nulling the token makes repeated calls harmless.
        /// </summary>
        public void UnRegisterMessengers()
        {
            if (subscriptionToken != null)
            {
                Mvx.IoCProvider.Resolve<IMvxMessenger>().Unsubscribe<UpdateDataMessage<OTRequest>>(subscriptionToken);
                subscriptionToken = null;
            }
        }
    }
}

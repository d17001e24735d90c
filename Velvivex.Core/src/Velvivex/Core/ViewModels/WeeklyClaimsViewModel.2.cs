/*
 * Shows a paged, searchable list of claims and opens a claim's detail screen when one is tapped. A
 * fresh load (start, refresh, search or a Refresh message) clears Claims, resets paging to page 1
 * and calls LoadClaimsAsync. LoadMore then asks for the next page, ten claims at a time, filtered
 * by AppSettings.ClaimFilter and SearchText. The server's paging numbers replace the local ones
 * after each successful call. An UpdateDataMessage<BriefClaim> subscription lets other screens
 * append a claim or force a reload.
 */
using System.Threading.Tasks;

using Newtonsoft.Json;
using velvivex.core.ViewModels;
using MvvmCross.Core.ViewModels;
using velvivex.core.Models;
using velvivex.core.Services;
using locales;
using velvivex.core.ViewModels.Items;
using Plugin.Connectivity;
using velvivex.core.Validators;
using MvvmCross.Plugins.Messenger;
using velvivex.core.Messengers;
using MvvmCross.Platform;
using MvvmCross.Core.Navigation;
using velvivex.core.Exceptions;

namespace velvivex.core.ViewModels
{
    public class WeeklyClaimsViewModel : BaseSubViewModel
    {

		public WeeklyClaimsViewModel(IMvxNavigationService navigationService,
                                     IMessageboxService messageboxService,
                                     IPlatformService platformService,
                                     IProgressService progressService,
                                     IApiService apiService,
                                     ICacheService cacheService)
			:base(navigationService, messageboxService, platformService, progressService, apiService, cacheService)
		{

		}
        /// <summary>
        /// Optional view hook, used only to hide the keyboard when a search starts.
        /// </summary>
        public IWeeklyClaimsView View { get; set; }

		private MvxObservableCollection<ClaimItemViewModel> mClaims = new MvxObservableCollection<ClaimItemViewModel>();
        public MvxObservableCollection<ClaimItemViewModel> Claims
        {
            get { return mClaims; }
            set
            {
                mClaims = value;
                RaisePropertyChanged("Claims");
            }
        }

        /// <summary>
        /// One-based paging state; GetClaimsData resets both fields to 1, and LoadClaimsAsync
        /// overwrites them from the server response.
        /// </summary>
        private int mTotalPage;
        private int mCurrentPage;

		private string mSearchText;
        public string SearchText
        {
            get { return mSearchText; }
            set
            {
                mSearchText = value;
                RaisePropertyChanged("SearchText");
            }
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // Subscribes before the first load, so a Refresh or Add sent while the load runs is
            // still received.
            RegisterMessengers();
            await Task.Delay(500);
            // Not awaited, so Initialize completes while the first page is still loading.
            GetClaimsData();
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // Unsubscribes only on the Touch platform; on other platforms the subscription stays
            // active after the view is destroyed.
            if (mPlatformService.OS == OS.Touch)
            {
                UnRegisterMessengers();
            }
            base.ViewDestroy(viewFinishing);
        }

        private MvxCommand mRefreshClickCommand;
        public MvxCommand RefreshClickCommand
        {
            get
            {
                // Created once on first access and reused afterwards.
                return mRefreshClickCommand ?? (mRefreshClickCommand = new MvxCommand(RefreshClick));
            }
        }
        private void RefreshClick()
        {
            GetClaimsData();
        }
	    
        private MvxCommand mSearchClickCommand;
        public MvxCommand SearchClickCommand
        {
            get
            {
                return mSearchClickCommand ??(mSearchClickCommand = new MvxCommand(SearchClick));
            }
        }
        private void SearchClick()
        {
            if (View != null) View.HideKeyboard();
            GetClaimsData();
        }

        private MvxCommand<ClaimItemViewModel> mClaimItemClickCommand;
        public MvxCommand<ClaimItemViewModel> ClaimItemClickCommand
        {
            get
            {
                return mClaimItemClickCommand ?? (mClaimItemClickCommand = new MvxCommand<ClaimItemViewModel>(ClaimItemClick));
            }
        }
        /// <summary>
        /// Fetches the full claim by the tapped item's ObjectID and navigates to
        /// CreateClaimViewModel with it as the parameter; a null result means no navigation
        /// happens.
        /// </summary>
        private async void ClaimItemClick(ClaimItemViewModel claim)
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }
            mPlatformService.ShowNetworkIndicator();
            if (!mProgressService.ShowProgress()) return;
            try
            {
                var brief = await mApiService.GetClaim(claim.Claim.ObjectID);
                if (brief != null)
                {
                   await mNavigationService.Navigate<CreateClaimViewModel, BriefClaim>(brief);
                }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }
            mPlatformService.HideNetworkIndicator();
            mProgressService.HideProgress();
        }

		/// <summary>
		/// Starts over from page 1 after discarding the current list; when offline, it returns
		/// before clearing, so the existing list stays visible.
		/// </summary>
		private async void GetClaimsData(bool hasProgress = true)
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }
            Claims.Clear();
            mTotalPage = 1;
            mCurrentPage = 1;
            await LoadClaimsAsync(hasProgress);
        }

        private void InitChildVMs()
        {
			var loader = Mvx.Resolve<IMvxViewModelLoader>();
        }

		/// <summary>
		/// Example: on page 2 of 3 the page becomes 3 and is requested; if that load fails, the
		/// page goes back to 2 so the next call retries it. When the current page equals the total
		/// page count, nothing is requested.
		/// </summary>
		public async Task LoadMore()
        {
            if (mCurrentPage == mTotalPage) return;
            mCurrentPage++;
			Mvx.Trace("Page: " + mCurrentPage);

            if (!await LoadClaimsAsync())
            {
                mCurrentPage--;
            }
               
        }

        private async Task<bool> LoadClaimsAsync(bool hasProgress = true)
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return false;
            }
            if (hasProgress)
            {
                mPlatformService.ShowNetworkIndicator();
                if (!mProgressService.ShowProgress()) return false;
            }
            try
            {
                // Creates a default filter the first time one is needed, so the Status and date
                // fields below can always be read.
                if (AppSettings.ClaimFilter == null) AppSettings.ClaimFilter = new ClaimFilter();
                // Requests the page held in mCurrentPage with a page size of 10, using the shared
                // filter and the current search text.
                var res = await mApiService.GetClaims(AppSettings.ClaimFilter.Status, SearchText, AppSettings.ClaimFilter.FromDateTime, AppSettings.ClaimFilter.EndDateTime, mCurrentPage, 10);

                if (res != null)
                {
                    if (res.List != null && res.List.Count > 0)
                    {
                        foreach (var claim in res.List)
                        {
                            Claims.Add(new ClaimItemViewModel(claim));
                        }
                    }
                    else
                    {
                        // An empty page reports "No Claim Found" only on the first page; an empty
                        // later page adds nothing and shows no message.
                        if (mCurrentPage == 1)
                            mMessageboxService.ShowToast("No Claim Found", 1500);
                    }
					
                    // The server's numbers take over, and a missing value counts as 1. Example:
                    // TotalPage 4 and CurrentPage 2 make LoadMore stop after two more pages.
                    mTotalPage = (int)(res.TotalPage ?? 1);
                    mCurrentPage = (int)(res.CurrentPage ?? 1);
                    if (hasProgress)
                    {
                        mPlatformService.HideNetworkIndicator();
                        mProgressService.HideProgress();
                    }
                    // Returning true tells LoadMore to keep the advanced page number.
                    return true;
                }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }
	        

            // Reached when the response is null or the session expired; both cases report failure
            // to the caller.
            if (hasProgress)
            {
                mPlatformService.HideNetworkIndicator();
                mProgressService.HideProgress();
            }

            return false;
        }

		#region MessageCenter
		/// <summary>
		/// Kept so UnRegisterMessengers can remove exactly this subscription.
		/// </summary>
		private MvxSubscriptionToken subscriptionToken;
        public void RegisterMessengers()
        {
            // The handler is dispatched on the main thread, so it can change the bound Claims
            // collection directly.
            subscriptionToken = Mvx.Resolve<IMvxMessenger>().SubscribeOnMainThread<UpdateDataMessage<BriefClaim>>(HandleAppStateActionAsync);
        }

        private async void HandleAppStateActionAsync(UpdateDataMessage<BriefClaim> obj)
        {
            // Add appends the claim from the message without reloading. Refresh clears the search
            // text and reloads from page 1. Any other update type is ignored.
            switch (obj.Type)
            {
                case UpdateType.Add:
                    Claims.Add(new ClaimItemViewModel(obj.Data));
                    break;
                case UpdateType.Refresh:
                    SearchText = string.Empty;
                    // The 500 ms pause happens only when a progress dialog will be shown.
                    if (obj.HasProgress) await Task.Delay(500);
                    GetClaimsData(obj.HasProgress);
                    break;
            }
        }

        public void UnRegisterMessengers()
        {
            // The null check and the reset to null make repeated calls harmless.
            if (subscriptionToken != null)
            {
                Mvx.Resolve<IMvxMessenger>().Unsubscribe<UpdateDataMessage<BriefClaim>>(subscriptionToken);
                subscriptionToken = null;
            }
        }


        #endregion
    }


}

/*
 * Drives a paged list of OT requests: pages are fetched with SearchText and us.OTRequestFilter,
 * wrapped as OtRequestItemViewModel and kept in the bindable OtRequests collection. Initialize
 * subscribes to OTRequest update messages, then loads page 1 after a 500 ms delay. The Refresh and
 * Search commands and Refresh messages restart from page 1, and LoadMore appends the next page.
 * mCurrentPage and mTotalPage are shared by these paths and overwritten by each successful
 * response. Tapping an item fetches that OT request again and navigates to
 * CreateOTRequestViewModel.
 */
using System;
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
	public class OtRequestViewModel : BaseSubViewModel
	{
		public OtRequestViewModel(
			IMvxNavigationService navigationService, 
			IMessageboxService messageboxService,
			IPlatformService platformService,
			IProgressService progressService,
			IApiService apiService,
			ICacheService cacheService) : base(navigationService, messageboxService, platformService, progressService, apiService, cacheService)
		{
			
		}

		/// <summary>
		/// Only SearchClick uses this, and it checks for null first.
		/// </summary>
		public IOtRequestView View { get; set; }

		private MvxObservableCollection<OtRequestItemViewModel> mOtRequests = new MvxObservableCollection<OtRequestItemViewModel>();
		/// <summary>
		/// Loads add to the existing collection. Assigning a new collection raises a property
		/// change for the bindings.
		/// </summary>
		public MvxObservableCollection<OtRequestItemViewModel> OtRequests
		{
			get
			{ 
				return mOtRequests;
			}
			set
			{
				mOtRequests = value;
				RaisePropertyChanged(() => OtRequests);
			}
		}

		/// <summary>
		/// Set to 1 on reset, then taken from each successful response. LoadMore stops when they
		/// are equal.
		/// </summary>
		private int mTotalPage = 0;
		private int mCurrentPage = 0;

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

			RegisterMessengers();

			await Task.Delay(500);

			// The returned task is not awaited, so Initialize completes before the first page
			// arrives.
			GetOTRequestsAsync (true);
		}

		public override void ViewDestroy(bool viewFinishing = true)
		{
			// Unsubscribes only when the platform service reports OS.Touch.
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
				// The command is created on first access and cached.
				return mRefreshClickCommand ?? (mRefreshClickCommand = new MvxCommand(RefreshClick));
			}
		}

		private void RefreshClick() 
		{
			GetOTRequestsAsync (true);
		}

		private MvxCommand<OtRequestItemViewModel> mOtRequestItemClickCommand;
		public MvxCommand<OtRequestItemViewModel> OtRequestItemClickCommand
		{
			get
			{
				return mOtRequestItemClickCommand ?? (mOtRequestItemClickCommand = new MvxCommand<OtRequestItemViewModel>(OtRequestItemClick));
			}
		}

		private async void OtRequestItemClick(OtRequestItemViewModel item)
		{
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
				// The OT request is fetched again by the item's ObjectID. Navigation happens only
				// for a non-null result.
				var otrequest = await mApiService.GetOTRequest(item.OTRequest.ObjectID);
				if (otrequest != null)
				{
					await mNavigationService.Navigate<CreateOTRequestViewModel, OTRequest>(otrequest);
				}
			} 
			catch (SessionExpiredException sEx) 
			{
				HandleSessionExpiredAsync();
			}

			// This line is reached after success, after a null result or after session expiry.
			mPlatformService.HideNetworkIndicator();
			mProgressService.HideProgress();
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

		private void SearchClick() 
		{ 
			if (View != null)
			{	
				View.HideKeyboard();
			}

			GetOTRequestsAsync (true);
		}

		private async Task GetOTRequestsAsync (bool hasProgress = true)
		{
			if (!CrossConnectivity.Current.IsConnected) 
			{
				Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
				return;			
			}

			// The list is emptied before the request, so it stays empty while page 1 loads, and it
			// stays empty if that load fails.
			OtRequests.Clear();
			mTotalPage = 1;
			mCurrentPage = 1;
			await LoadRequestsAsync(hasProgress);
		}

		public async Task LoadMore ()
		{
			// Returns once the last reported page has been loaded, for example at page 4 of 4.
			if (mCurrentPage == mTotalPage)
			{
				return;
			}

			// The page is advanced first because LoadRequestsAsync reads mCurrentPage. It is
			// stepped back on failure so the next call asks for the same page again.
			mCurrentPage++;
			Mvx.Trace("Page: " + mCurrentPage, new object[0]);
			var result = await LoadRequestsAsync();
			if (!result)
			{
				mCurrentPage--;
			}
		}

		/// <summary>
		/// Requests page mCurrentPage with 10 items. Returns true only for a non-null response and
		/// false in every other case.
		/// </summary>
		private async Task<bool> LoadRequestsAsync(bool hasProgress = true)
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
				// A missing filter is replaced by a default one and stored back for later loads.
				if (us.OTRequestFilter == null)
				{
					us.OTRequestFilter = new OTRequestFilter();
				}

				// The OTType code is mapped to the index sent to the API: "PH" to 0, "O" to 1, "R"
				// to 2 and "OT" to 3. An empty or unmatched code leaves it null.
				int? otTypeFilterIndex = null;
				if (!string.IsNullOrEmpty(us.OTRequestFilter.OTType))
				{
					switch (us.OTRequestFilter.OTType)
					{
						case "PH":
							otTypeFilterIndex = 0;
							break;
						case "O":
							otTypeFilterIndex = 1;
							break;
						case "R":
							otTypeFilterIndex = 2;
							break;
						case "OT":
							otTypeFilterIndex = 3;
							break;
					}
				}

				var otRequestResponse = await mApiService.GetOTRequests(us.OTRequestFilter.FromDateTime, 
					us.OTRequestFilter.EndDateTime, SearchText, us.OTRequestFilter.Status, 
					us.OTRequestFilter.JobTypeID, us.OTRequestFilter.ReasonForOTID, otTypeFilterIndex, mCurrentPage, 10);
				
				if (otRequestResponse != null)
				{
					if (otRequestResponse.List != null && otRequestResponse.List.Count > 0)
					{
						foreach (var otRequestItem in otRequestResponse.List)
						{
							OtRequests.Add(new OtRequestItemViewModel(otRequestItem));
						}
					}
					else
					{
						// The "No OT Request Found" toast appears only when page 1 is empty.
						if (mCurrentPage == 1)
						{
							mMessageboxService.ShowToast("No OT Request Found", 1500);
						}
					}

					// Values from the server replace the local ones, and missing values default to
					// 1, which stops LoadMore.
					mTotalPage = (int)(otRequestResponse.TotalPage ?? 1);
					mCurrentPage = (int)(otRequestResponse.CurrentPage ?? 1);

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
		/// Kept so UnRegisterMessengers can remove the subscription. It is null when no
		/// subscription is active.
		/// </summary>
		MvxSubscriptionToken subscriptionToken;

		public void RegisterMessengers ()
		{
			subscriptionToken = Mvx.Resolve<IMvxMessenger>().SubscribeOnMainThread<UpdateDataMessage<OTRequest>>(HandleAppStateActionAsync);
		}

		private async void HandleAppStateActionAsync(UpdateDataMessage<OTRequest> obj)
		{
			switch (obj.Type)
			{
				case UpdateType.Add:
					// The message data is wrapped in a BriefOTRequest before the item is built.
					// The item is appended at the end with no reload.
					OtRequests.Add(new OtRequestItemViewModel(new BriefOTRequest(obj.Data)));
					break;
				case UpdateType.Refresh:
					// A Refresh message clears the search text and waits 500 ms when progress is
					// requested, then reloads page 1. Unlike the job list, the filter is kept.
					SearchText = string.Empty;
					if (obj.HasProgress)
					{
						await Task.Delay(500);
					}
					await GetOTRequestsAsync(obj.HasProgress);
					break;
			}
		}

		public void UnRegisterMessengers()
		{
			if (subscriptionToken != null)
			{
				Mvx.Resolve<IMvxMessenger>().Unsubscribe<UpdateDataMessage<OTRequest>>(subscriptionToken);
				// The token is cleared so a second call does nothing.
				subscriptionToken = null;
			}
		}

		#endregion
	}
}

/*
 * Common base for the app's view models. It holds the six injected services for subclasses, runs
 * LoadData once on first appearance, offers a back command and bundles two flows that end on the
 * login screen. Both flows clear all stored settings and navigate to LoginViewModel with
 * ClearStackAndShow and MainViewModel as the parent, so the existing back stack is dropped.
 */
using velvivex.core.Models;
using velvivex.core.Navigation;
using velvivex.core.Services;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using Plugin.Settings;
using System.Threading.Tasks;

namespace velvivex.core.ViewModels
{
    public abstract class BaseViewModel : MvxViewModel
    {
        /// <summary>
        /// These are set once by the constructor and shared with every subclass, and none of them
        /// is checked for null here.
        /// </summary>
        protected IMvxNavigationService mNavigationService;
        protected IMessageboxService mMessageboxService;
        protected IProgressService mProgressService;
        protected IPlatformService mPlatformService;
        protected IApiService mApiService;
        protected ICacheService mCacheService;

        public BaseViewModel(IMvxNavigationService navigationService,
            IMessageboxService messageboxService,
            IProgressService progressService,
            IPlatformService platformService,
            IApiService apiService,
            ICacheService cacheService)
        {
            mNavigationService = navigationService;
            mMessageboxService = messageboxService;
            mProgressService = progressService;
            mPlatformService = platformService;
            mApiService = apiService;
            mCacheService = cacheService;
        }

        public override Task Initialize()
        {
            return base.Initialize();
        }

        /// <summary>
        /// The field is protected, so a subclass can set it back to true to make the next
        /// appearance load data again.
        /// </summary>
        protected bool mIsFirstLoad = true;
        public override void ViewAppeared()
        {
            base.ViewAppeared();
            // ViewAppeared runs on every appearance, and this flag limits LoadData to the first
            // appearance of each instance.
            if (mIsFirstLoad)
            {
                mIsFirstLoad = false;
                LoadData();
            }
        }
        
        private MvxAsyncCommand mGoBackCommand;
        public MvxAsyncCommand GoBackCommand
        {
            get
            {
                if (mGoBackCommand == null)
                {
                    // Created lazily and reused, so bindings always see the same command instance.
                    mGoBackCommand = new MvxAsyncCommand(GoBack);
                }
                return mGoBackCommand;
            }
        }

        public virtual async Task GoBack()
        {
            await mNavigationService.Close(this);
        }

        #region Virtual methods
        protected virtual void LoadData() { }
        #endregion

        #region Helpers
        /// <summary>
        /// Because the method is async void, it returns to the caller at its first await, and
        /// callers cannot wait for the login navigation to finish.
        /// </summary>
        public async void HandleSessionExpiredAsync()
        {
            mMessageboxService.ShowToast("Session Expired", 1500);
            CrossSettings.Current.Clear();
            var options = new PresentationData()
			{
				ParentViewModel = typeof(MainViewModel),
				Option = PresentationOption.ClearStackAndShow
			};
			await mNavigationService.Navigate<LoginViewModel>(options);
        }

        /// <summary>
        /// Returns true when location services are off and the prompt has been shown, and false
        /// when they are on. Cancel clears the settings and sends the user to login, while Ok opens
        /// the device's location settings.
        /// </summary>
        public bool CheckGPSAndForceTurnOnIfNeeds()
        {
            if (!mPlatformService.DetectLocationService())
            {
                mMessageboxService.ShowOptions("", "Please enable GPS on your phone to continue.", "Cancel",
                    () => { 
                        CrossSettings.Current.Clear();

                        var options = new PresentationData()
						{
							ParentViewModel = typeof(MainViewModel),
							Option = PresentationOption.ClearStackAndShow
						};
						mNavigationService.Navigate<LoginViewModel>(options);
                    }, "Ok",
                    () => { mPlatformService.GoToLocationSettings(); },
                    false);

                return true;
            }
            return false;
        }
        #endregion
    }
}

/*
 * Base classes for the app's MvvmCross view models. The root class holds the six services every
 * screen uses, closes the screen through GoBackCommand, runs LoadData once on the first
 * ViewAppeared, and offers two shared exits to the login screen: one after a session expiry and
 * one when the user refuses to turn on GPS. The three generic classes only add the parameter and
 * result contracts MvvmCross expects. They leave Prepare, Close, SetClose and the parameterized
 * Initialize to subclasses, except that the two-type class makes Prepare empty.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Flurl;
using Velvivex.Core.Exceptions;
using Velvivex.Core.Helpers;
using Velvivex.Core.Models;
using Velvivex.Core.Navigation;
using Velvivex.Core.Services;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace Velvivex.Core.ViewModels
{
    public abstract class BaseViewModel : MvxViewModel
    {
        protected IMvxNavigationService mNavigationService;
        protected IMessageboxService mMessageboxService;
        protected IProgressService mProgressService;
        protected IPlatformService mPlatformService;
        protected IApiService mApiService;
        protected ICacheService mCacheService;

        MvxAsyncCommand mGoBackCommand;

        /// <summary>
        /// Set to false on the first appearance. It is protected, so a subclass can set it back to
        /// true to make the next appearance call LoadData again.
        /// </summary>
        protected bool mIsFirstLoad = true;

        /// <summary>
        /// The services come in a fixed order: navigation, message box, progress, platform, API,
        /// cache. Subclass constructors pass them on in this order.
        /// </summary>
        public BaseViewModel(
            IMvxNavigationService navigationService,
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

        public override void ViewAppeared()
        {
            base.ViewAppeared();

            // LoadData runs only on the first appearance. Later returns to the screen do not
            // reload it.
            if (mIsFirstLoad)
            {
                mIsFirstLoad = false;
                LoadData();
            }
        }

        public MvxAsyncCommand GoBackCommand {
            get {
                // Created on first access and then reused, so every binding gets the same command
                // instance.
                if (mGoBackCommand == null) {
                    mGoBackCommand = new MvxAsyncCommand(GoBack);
                }
                return mGoBackCommand;
            }
        }
        /// <summary>
        /// Closes this view model through the navigation service. Subclasses may override it to
        /// change what the back command does.
        /// </summary>
        public virtual async Task GoBack()
        {
            await mNavigationService.Close(this);
        }

        /// <summary>
        /// Empty by default. It returns void, so ViewAppeared does not wait for any async work an
        /// override starts.
        /// </summary>
        protected virtual void LoadData()
        {
        }

        /// <summary>
        /// Callers do not await it, so navigation finishes after the caller's catch
        /// block has already moved on.
        /// </summary>
        public async Task HandleSessionExpiredAsync()
        {
            mMessageboxService.ShowToast("Session Expired");
            // Stored settings are wiped before going to login, so no old user data survives.
            Settings.Clear();

            // The same presentation data is built again in CheckGPSAndForceTurnOnIfNeeds, so both
            // paths reach login the same way.
            var presentationData = new PresentationData()
            {
                ParentViewModel = typeof(MainViewModel),
                Option = PresentationOption.ClearStackAndShow,
            };
            await mNavigationService.Navigate<LoginViewModel>(presentationData);
        }

        /// <summary>
        /// Returns true when GPS is off and a prompt was shown, so the caller must stop. Cancel
        /// logs the user out; Ok opens the location settings.
        /// </summary>
        public bool CheckGPSAndForceTurnOnIfNeeds()
        {
            if (!mPlatformService.DetectLocationService())
            {
                // The last argument is false, so this prompt is not cancellable and the user must
                // pick one of the two buttons.
                mMessageboxService.ShowOptions("", "Please enable GPS on your phone to continue.", "Cancel", () =>
                {
                    Settings.Clear();
                    var presentationData = new PresentationData()
                    {
                        ParentViewModel = typeof(MainViewModel),
                        Option = PresentationOption.ClearStackAndShow,
                    };
                    // Unlike HandleSessionExpiredAsync, this navigation is not awaited and shows
                    // no toast.
                    mNavigationService.Navigate<LoginViewModel>(presentationData);
                }, "Ok", () =>
                {
                    mPlatformService.GoToLocationSettings();
                }, false);
                // ShowOptions takes callbacks, so this returns right after the prompt is shown,
                // before the user answers.
                return true;
            }

            return false;
        }
    }

    public abstract class BaseViewModel<TParameter> : BaseViewModel, IMvxViewModel<TParameter>
        where TParameter : class
    {
        public BaseViewModel(
            IMvxNavigationService navigationService,
            IMessageboxService messageboxService,
            IProgressService progressService,
            IPlatformService platformService,
            IApiService apiService,
            ICacheService cacheService)
            : base(navigationService, messageboxService, progressService, platformService, apiService, cacheService)
        {
        }

        public override Task Initialize()
        {
            return base.Initialize();
        }

        /// <summary>
        /// MvvmCross calls Prepare with the navigation parameter before Initialize, so every
        /// subclass must implement it.
        /// </summary>
        public abstract void Prepare(TParameter parameter);
    }

    public abstract class BaseViewModelResult<TResult> : BaseViewModel, IMvxViewModelResult<TResult>
        where TResult : class
    {
        public BaseViewModelResult(
            IMvxNavigationService navigationService,
            IMessageboxService messageboxService,
            IProgressService progressService,
            IPlatformService platformService,
            IApiService apiService,
            ICacheService cacheService)
            : base(navigationService, messageboxService, progressService, platformService, apiService, cacheService)
        {
        }

        /// <summary>
        /// Part of IMvxViewModelResult. Nothing in this class sets or reads it.
        /// </summary>
        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        public abstract Task<bool> Close(TResult result);

        /// <summary>
        /// Subclasses receive here the task completion source that the navigating caller awaits for
        /// the result.
        /// </summary>
        public abstract void SetClose(TaskCompletionSource<TResult> tcs, CancellationToken cancellationToken);
    }

    public abstract class BaseViewModel<TParameter, TResult> : BaseViewModelResult<TResult>, IMvxViewModel<TParameter, TResult>
        where TParameter : class
        where TResult : class
    {
        public BaseViewModel(
            IMvxNavigationService navigationService,
            IMessageboxService messageboxService,
            IProgressService progressService,
            IPlatformService platformService,
            IApiService apiService,
            ICacheService cacheService)
            : base(navigationService, messageboxService, progressService, platformService, apiService, cacheService)
        {
        }

        public override Task Initialize()
        {
            return base.Initialize();
        }

        /// <summary>
        /// In this two-type class the navigation parameter arrives here rather than through
        /// Prepare, which is left empty below.
        /// </summary>
        public abstract Task Initialize(TParameter parameter);

        public void Prepare(TParameter parameter)
        {
        }
    }
}

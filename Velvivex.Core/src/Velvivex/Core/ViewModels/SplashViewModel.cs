/*
 * Routes the app at startup: once the splash view appears, it reads the saved user record from
 * settings. It then navigates to the main screen when one is stored, or to login when not.
 */
using Velvivex.Core.Helpers;
using Velvivex.Core.Models;
using Velvivex.Core.Services;
using Velvivex.Core.ViewModels;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using System;

namespace Velvivex.Core.ViewModels
{
    public class SplashViewModel : BaseViewModel
    {
        public SplashViewModel(IMvxNavigationService navigationService,
          IMessageboxService messageboxService,
          IPlatformService platformService,
          IProgressService progressService,
          IApiService apiService,
          ICacheService cacheService)
          : base(navigationService, messageboxService, progressService, platformService, apiService, cacheService)
        {
        }

        public override async System.Threading.Tasks.Task Initialize()
        {
            await base.Initialize();
        }

        public override async void ViewAppeared()
        {
            base.ViewAppeared();
            var user = LoadUser();
            if (user != null)
            {
                await mNavigationService.Navigate<MainViewModel>();
            }
            else
            {
                await mNavigationService.Navigate<LoginViewModel>();
            }
        }

        /// <summary>
        /// Returns null when the KUserData setting is missing or empty, falling back to the
        /// empty-string default passed to Settings.Get. Otherwise the stored JSON is deserialized
        /// into a UserInfo.
        /// </summary>
        private UserInfo LoadUser()
        {
            var s = Settings.Get<string>("KUserData", string.Empty);
            if (!string.IsNullOrEmpty(s))
            {
                return JsonConvert.DeserializeObject<UserInfo>(s);
            }
            return null;
        }
    }
}

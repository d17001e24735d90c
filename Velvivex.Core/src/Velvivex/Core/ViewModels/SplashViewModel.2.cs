/*
 * Chooses the first real screen: once the splash view has appeared, it navigates to the main
 * screen if the "KUserData" settings entry written by LoginViewModel after a successful login
 * exists, and to the login screen otherwise.
 */
using System;
using System.Threading.Tasks;
using Flurl.Http;
using Newtonsoft.Json;
using Plugin.Settings;

using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Navigation;

using velvivex.core.Helpers;
using velvivex.core.Models;
using velvivex.core.Services;

namespace velvivex.core.ViewModels
{
    public class SplashViewModel : BaseViewModel
    {
        public SplashViewModel(
            IMvxNavigationService navigationService,
            IMessageboxService messageboxService,
            IPlatformService platformService,
            IProgressService progressService,
            IApiService apiService,
            ICacheService cacheService
        ) : base(navigationService, messageboxService, progressService, platformService, apiService, cacheService)
        {
        }
        
        // MARK: - Initialize

        public override async Task Initialize()
        {
            await base.Initialize();
        }

        /// <summary>
        /// Declared async void so the navigation can be awaited inside this lifecycle override; the
        /// decision is made again each time the view appears.
        /// </summary>
        public override async void ViewAppeared()
        {
            base.ViewAppeared();

            var userData = LoadUser();
            // Only the presence of a stored record is checked; none of its fields, such as the
            // change-password flag, are examined.
            if (userData != null)
            {
                await mNavigationService.Navigate<MainViewModel>();
            }
            else
            {
                await mNavigationService.Navigate<LoginViewModel>();
            }
        }

        private UserInfo LoadUser()
        {
            // A missing key returns the empty default, which leads to null and therefore to the
            // login screen. Malformed JSON would make DeserializeObject throw.
            var userData = CrossSettings.Current.GetValueOrDefault("KUserData", string.Empty);
            if (!string.IsNullOrEmpty(userData))
            {
                return JsonConvert.DeserializeObject<UserInfo>(userData);
            }
            return null;
        }
    }
}

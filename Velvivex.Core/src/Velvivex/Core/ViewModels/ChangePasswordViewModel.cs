/*
 * Changes the signed-in user's password. Initialize fills the login name from the stored user data
 * and the current password from secure storage. SendClick validates the two new entries and calls
 * the API, and on success opens the main screen with the navigation stack cleared.
 */
using System;
using System.Threading.Tasks;
using System.Web;
using Velvivex.Core.Helpers;
using Velvivex.Core.Models;
using Velvivex.Core.Navigation;
using Velvivex.Core.Services;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Microsoft.Maui.Storage;
using Newtonsoft.Json;

namespace Velvivex.Core.ViewModels
{
    public class ChangePasswordViewModel : BaseViewModel
    {
        private string mLoginName;
        private string mPassword;
        private string mNewPassword;
        private string mRetypeNewPassword;

        private MvxCommand mSendClickCommand;

        public ChangePasswordViewModel(
            IMvxNavigationService navigationService, 
            IMessageboxService messageboxService,
            IPlatformService platformService,
            IProgressService progressService,
            IApiService apiService,
            ICacheService cacheService)
            : base(navigationService, messageboxService, progressService, platformService, apiService, cacheService)
        {
        }

        public string LoginName
        {
            get { return mLoginName; }
            set
            {
                mLoginName = value;
                RaisePropertyChanged(() => LoginName);
            }
        }

        public string Password
        {
            get { return mPassword; }
            set
            {
                mPassword = value;
                RaisePropertyChanged(() => Password);
            }
        }

        public string NewPassword
        {
            get { return mNewPassword; }
            set
            {
                mNewPassword = value;
                RaisePropertyChanged(() => NewPassword);
            }
        }

        public string RetypeNewPassword
        {
            get { return mRetypeNewPassword; }
            set
            {
                mRetypeNewPassword = value;
                RaisePropertyChanged(() => RetypeNewPassword);
            }
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // The user is stored as JSON under the settings key KUserData, with an empty string as
            // the default. When a user is restored, the current password is read from
            // SecureStorage under AppConstants.KUserPassword.
            UserInfo user = JsonConvert.DeserializeObject<UserInfo>(Settings.Get<string>("KUserData", ""));
            if (user != null)
            {
                LoginName = user.UserData.LoginName;
                Password = await SecureStorage.Default.GetAsync(AppConstants.KUserPassword);
            }
        }

        public MvxCommand SendClickCommand
        {
            get { return mSendClickCommand ?? (mSendClickCommand = new MvxCommand(SendClick)); }
        }

        /// <summary>
        /// Checks run in order: connectivity, new password present, retype present, and retype
        /// equal to the new password. Each failure shows one toast and returns before any indicator
        /// appears.
        /// </summary>
        async void SendClick()
        {
            if (!NetworkConnectivity.HasInternetAccess)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.");
                return;
            }

            if (string.IsNullOrEmpty(NewPassword))
            {
                mMessageboxService.ShowToast("New Password is required");
                return;
            }

            if (string.IsNullOrEmpty(RetypeNewPassword))
            {
                mMessageboxService.ShowToast("Re-Type New Password is required");
                return;
            }

            // string.Equals is an ordinal, case-sensitive comparison, so Abc and abc do not match.
            if (!RetypeNewPassword.Equals(NewPassword))
            {
                mMessageboxService.ShowToast("Re-Type New Password isn't match");
                return;
            }

            mPlatformService.ShowNetworkIndicator();
            mProgressService.ShowProgress();
            // Sends the login name, the stored current password, the new password and its retype
            // together.
            var baseResponse = await mApiService.ChangePassword(LoginName, Password, NewPassword, RetypeNewPassword);
            // Only a Message of exactly Success counts. Any other response, including null, leaves
            // the user on this screen with no toast.
            if (baseResponse != null && !string.IsNullOrEmpty(baseResponse.Message) && baseResponse.Message.Equals("Success"))
            {
                mMessageboxService.ShowToast("Changed password successfully");
                // When navigating to MainViewModel, the presentation data asks for the stack to be
                // cleared and names LoginViewModel as the parent.
                var presentationData = new PresentationData()
                {
                    ParentViewModel = typeof(LoginViewModel),
                    Option = PresentationOption.ClearStackAndShow,
                };
                await mNavigationService.Navigate<MainViewModel>(presentationData);
            }

            // The indicators are hidden on success and on failure alike, after the navigation has
            // been awaited.
            mPlatformService.HideNetworkIndicator();
            mProgressService.HideProgress();
        }
    }
}

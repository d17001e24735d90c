/*
 * Runs the change-password screen. Initialize reads the user record stored as JSON under the
 * "KUserData" setting and fills LoginName and Password from it. The view binds NewPassword and
 * RetypeNewPassword and triggers SendClickCommand. SendClick checks connectivity and both new
 * entries, then sends the stored login and current password with the new pair to the API. On a
 * "Success" reply it navigates to MainViewModel. Because SendClick relies on the values Initialize
 * loaded, Initialize has to run before any send.
 */
using velvivex.core.Navigation;
using velvivex.core.Services;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.Connectivity;
using velvivex.core.Models;
using Plugin.Settings;

namespace velvivex.core.ViewModels
{
    public class ChangePasswordViewModel : BaseViewModel
    {
        public ChangePasswordViewModel(IMvxNavigationService navigationService, IMessageboxService messageboxService, IPlatformService platformService, IProgressService progressService, IApiService apiService, ICacheService cacheService) 
            : base(navigationService, messageboxService, progressService, platformService, apiService, cacheService)
        {
        }

        string mLoginName;
        public string LoginName
        {
            get { return mLoginName; }
            set
            {
                mLoginName = value;
                RaisePropertyChanged(() => LoginName);
            }
        }

        string mPassword;
        public string Password
        {
            get { return mPassword; }
            set
            {
                mPassword = value;
                RaisePropertyChanged(() => Password);
            }
        }

        string mNewPassword;
        public string NewPassword
        {
            get { return mNewPassword; }
            set
            {
                mNewPassword = value;
                RaisePropertyChanged(() => NewPassword);
            }
        }

        string mRetypeNewPassword;
        public string RetypeNewPassword
        {
            get { return mRetypeNewPassword; }
            set
            {
                mRetypeNewPassword = value;
                RaisePropertyChanged(() => RetypeNewPassword);
            }
        }

        public async override Task Initialize()
        {
            await base.Initialize();

            // When no record is stored, the empty default makes uInfo null, so LoginName and
            // Password stay unset.
            var uInfo = JsonConvert.DeserializeObject<UserInfo>(CrossSettings.Current.GetValueOrDefault("KUserData", "", null));
            if (uInfo != null)
            {
                LoginName = uInfo.UserData.LoginName;
                Password = uInfo.Password;
            }
        }

        #region Command
        MvxCommand mSendClickCommand;
        public MvxCommand SendClickCommand
        {
            get
            {
                // The command is built on first access and then cached, so every binding gets the
                // same instance.
                mSendClickCommand = mSendClickCommand ?? new MvxCommand(SendClick);
                return mSendClickCommand;
            }
        }

        private async void SendClick()
        {
            // Each failed check shows a 1.5-second toast and returns before any progress UI
            // appears, so nothing needs hiding on these paths.
            if (!CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }

            if (string.IsNullOrEmpty(NewPassword))
            {
                mMessageboxService.ShowToast("New Password is required", 1500);
                return;
            }

            if (string.IsNullOrEmpty(RetypeNewPassword))
            {
                mMessageboxService.ShowToast("Re-Type New Password is required", 1500);
                return;
            }

            // Both values are non-empty here because of the two checks above. The comparison is
            // ordinal and case-sensitive, so "abc" and "ABC" count as a mismatch.
            if (!RetypeNewPassword.Equals(NewPassword))
            {
                mMessageboxService.ShowToast("Re-Type New Password isn't match", 1500);
                return;
            }

            mPlatformService.ShowNetworkIndicator();
            if (!mProgressService.ShowProgress())
                return;

            var res = await mApiService.ChangePassword(LoginName, Password, NewPassword, RetypeNewPassword);
            if (res != null)
            {
                // Only a Message exactly equal to "Success" counts as success. A null response or
                // any other message shows no toast and simply falls through to hiding the progress
                // UI.
                if (!string.IsNullOrEmpty(res.Message) && res.Message.Equals("Success"))
                {
                    mMessageboxService.ShowToast("Changed password successfully", 1500);
                    // The PresentationData passes ClearStackAndShow and LoginViewModel as the
                    // parent for the navigation layer to apply when showing MainViewModel.
                    var pData = new PresentationData { ParentViewModel = typeof(LoginViewModel), Option = PresentationOption.ClearStackAndShow };
                    await mNavigationService.Navigate<MainViewModel>(pData);
                }
            }

            // This runs after navigation completes, and also after a failed or null response.
            mPlatformService.HideNetworkIndicator();
            mProgressService.HideProgress();
        }
        #endregion

    }
}

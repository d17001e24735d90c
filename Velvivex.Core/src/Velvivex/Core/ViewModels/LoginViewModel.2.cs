/*
 * Drives the login screen by holding the typed user name and password, validating them, and
 * calling the API login. On a success status, it saves the returned user record as JSON in the
 * settings under "KUserData" and then navigates to either the change-password screen or the main
 * screen. SplashViewModel reads that same settings entry to decide whether to skip login. Each
 * command is created on first access and cached, so every binding gets the same instance. The View
 * hook may be null and is used only to hide the keyboard.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Flurl.Http;
using velvivex.core.Helpers;
using velvivex.core.Logs;
using velvivex.core.Services;
using velvivex.core.Navigation;
using velvivex.core.Models;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Plugin.Settings;

using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Core.Navigation;

using FluentValidation.Results;
using Dranorio.Core.Validators;


namespace velvivex.core.ViewModels
{
    public class LoginViewModel : BaseViewModel
    {
        /// <summary>
        /// Set in the constructor to the instance resolved from the MvvmCross container, not to the
        /// cacheService argument.
        /// </summary>
        protected ICacheService mCacheService;
        private string mUserName = string.Empty;
        private string mPassword = string.Empty;
        private bool mIsShowPassword;
        private string mVersionText;
        private MvxCommand mLoginClickCommand;
        private MvxCommand mForgetPasswordClickCommand;
        private MvxCommand mShowPasswordClickCommand;

        public LoginViewModel(
            IMvxNavigationService navigationService,
            IMessageboxService messageboxService,
            IPlatformService platformService,
            IProgressService progressService,
            IApiService apiService,
            ICacheService cacheService
        ) : base(navigationService, messageboxService, progressService, platformService, apiService, cacheService)
        {
            // The cacheService argument is only forwarded to the base class; this field gets the
            // container's registered instance instead.
            this.mCacheService = Mvx.Resolve<ICacheService>();
        }

        /// <summary>
        /// Optional view hook; every use in this class checks it for null first.
        /// </summary>
        public ILoginView View { get; set; }

        #region UI Properties
        public string UserName
        {
            get { return this.mUserName; }
            set
            {
                this.mUserName = value;
                this.RaisePropertyChanged(() => this.UserName);
            }
        }

        public string Password
        {
            get { return this.mPassword; }
            set
            {
                this.mPassword = value;
                this.RaisePropertyChanged(() => this.Password);
            }
        }

        public bool IsShowPassword
        {
            get { return this.mIsShowPassword; }
            set
            {
                this.mIsShowPassword = value;
                this.RaisePropertyChanged(() => this.IsShowPassword);
            }
        }

        public string VersionText
        {
            get { return this.mVersionText; }
            set
            {
                this.mVersionText = value;
                RaisePropertyChanged(() => this.VersionText);
            }
        }
        #endregion


        // MARK: - Initialize

        public override async Task Initialize()
        {
            await base.Initialize();

            // Each Initialize starts with the password masked and sets the fixed version label
            // text.
            this.IsShowPassword = false;
            this.VersionText = "UAT (60.0)";
        }


        #region Button clicks
        public MvxCommand LoginClickCommand
        {
            get
            {
                // Lazily creates the command once, so later gets return the same MvxCommand.
                if (this.mLoginClickCommand == null)
                {
                    this.mLoginClickCommand = new MvxCommand(LoginClick);
                }
                return this.mLoginClickCommand;
            }
        }

        /// <summary>
        /// Runs the login sequence in this order: hide the keyboard, require connectivity, validate
        /// the fields, show progress, then call the API. Each early exit reports its reason with a
        /// 1500 ms toast, except a refused progress display.
        /// </summary>
        private async void LoginClick()
        {
            if (this.View != null)
            {
                this.View.HideKeyboard();
            }

            // Checked before validation, so an offline device gets the connection toast even when
            // the fields are empty.
            if (!CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }

            LoginData loginData = new LoginData()
            {
                Username = this.UserName,
                Password = this.Password
            };

            // Validation runs on a LoginData copy of the two fields, not on the properties
            // themselves.
            LoginValidator validator = new LoginValidator();
            ValidationResult results = validator.Validate(loginData);
            if (results.IsValid)
            {
                this.mPlatformService.ShowNetworkIndicator();
                // When ShowProgress returns false, the method returns before any API call is made.
                if (!this.mProgressService.ShowProgress()) { return; }

                var deviceId = this.mPlatformService.GetDeviceUDID();
                var pushToken = this.mPlatformService.GetPushToken();
                // The version code sent with the login is this fixed literal rather than a value
                // read from the platform.
                var versionCode = "not_available";

                // Device id and push token come from the platform service and are sent along with
                // the credentials.
                var userInfo = await this.mApiService.Login(this.UserName, this.Password, deviceId, versionCode, pushToken);

                // A null result shows no message; execution falls through to hiding the
                // indicators.
                if (userInfo != null)
                {
                    // Status 1 is the only success value; any other status goes to the failure
                    // branch, which shows the server message only when it is non-empty.
                    if (userInfo.Status == 1) //Success
                    {
                        // The typed password is copied onto the returned record before
                        // serialization, so the saved settings entry includes it.
                        userInfo.Password = this.Password;
                        // The key must match the one SplashViewModel reads, or a stored login will
                        // not be found on the next start.
                        CrossSettings.Current.AddOrUpdateValue("KUserData", JsonConvert.SerializeObject(userInfo));

                        // Only an explicit true routes to the change-password screen; any other
                        // value goes to the main screen.
                        if (userInfo.IsNeedToChangePwd == true)
                        {
                            await mNavigationService.Navigate<ChangePasswordViewModel>();
                        }
                        else //Do not need to change Password yet
                        {
                            // Names this view model as parent and asks for the ClearStackAndShow
                            // option when presenting the main screen.
                            var data = new PresentationData
                            {
                                ParentViewModel = typeof(LoginViewModel),
                                Option = PresentationOption.ClearStackAndShow
                            };
                            await mNavigationService.Navigate<MainViewModel>(data);
                        }

                    }
                    else //Login Failed
                    {
                        if (!string.IsNullOrEmpty(userInfo.Message))
                        {
                            Mvx.Resolve<IMessageboxService>().ShowToast(userInfo.Message, 1500);
                        }
                    }
                }

                // Runs after both the success and failure branches, so the indicators are hidden
                // even after navigation has been started.
                this.mPlatformService.HideNetworkIndicator();
                this.mProgressService.HideProgress();
            }
            else
            {
                // Only the first error is shown, trimmed. First() is safe here because a
                // FluentValidation result is invalid only when it has at least one error.
                this.mMessageboxService.ShowToast(results.Errors.First().ErrorMessage.Trim(), 1500);
            }
        }

        public MvxCommand ForgetPasswordClickCommand
        {
            get
            {
                if (this.mForgetPasswordClickCommand == null)
                {
                    this.mForgetPasswordClickCommand = new MvxCommand(ForgetPasswordClick);
                }
                return this.mForgetPasswordClickCommand;
            }
        }

        private async void ForgetPasswordClick()
        {
            await mNavigationService.Navigate<ForgetPasswordViewModel>();
        }

        public MvxCommand ShowPasswordClickCommand
        {
            get
            {
                if (this.mShowPasswordClickCommand == null)
                {
                    this.mShowPasswordClickCommand = new MvxCommand(ShowPasswordClick);
                }
                return this.mShowPasswordClickCommand;
            }
        }

        private void ShowPasswordClick()
        {
            // Each click flips the flag; the property setter raises the change notification.
            this.IsShowPassword = !this.IsShowPassword;
        }
        #endregion
    }
}

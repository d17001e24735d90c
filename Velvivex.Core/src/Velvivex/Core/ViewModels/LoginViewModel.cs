/*
 * Drives the login screen: user name, password, the show-password flag and version text are
 * bindable properties that raise PropertyChanged, and the commands behind the buttons are created
 * lazily. A login tap checks connectivity, validates the entered data, then calls the API service
 * with the device UDID and push token. On a status of 1 it saves the password to secure storage
 * and the serialized user info to settings, then navigates either to the change-password screen or
 * to the main screen. A browser sign-in redirect, passed to HandleOidcCallbackAsync, only fills in
 * the user name from the account's e-mail.
 */
using Velvivex.Core.Helpers;
using Velvivex.Core.Infrastructure.Auth;
using Velvivex.Core.Models;
using Velvivex.Core.Navigation;
using Velvivex.Core.Services;
using FluentValidation;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using Microsoft.Maui.Storage;
using Newtonsoft.Json;
using Dranorio.Core.Validators;
using System.Linq;
using System.Threading.Tasks;

namespace Velvivex.Core.ViewModels
{
    public class LoginViewModel : BaseViewModel
    {
        protected ICacheService mCacheService;
        private bool mIsShowPassword;
        private string mUserName = string.Empty;
        private string mPassword = string.Empty;
        private string mVersionText;
        private MvxCommand mLoginClickCommand;
        private MvxCommand mForgetPasswordClickCommand;
        private MvxCommand mShowPasswordClickCommand;

        public LoginViewModel(IMvxNavigationService navigationService, IMessageboxService messageboxService, IPlatformService platformService, IProgressService progressService, IApiService apiService, ICacheService cacheService) : base(navigationService, messageboxService, progressService, platformService, apiService, cacheService)
        {
            // The field is filled from the IoC container rather than from the cacheService
            // argument that is passed on to the base constructor.
            mCacheService = Mvx.IoCProvider.Resolve<ICacheService>();
        }

        /// <summary>
        /// Set from outside and may be null, so LoginClick checks it before hiding the keyboard.
        /// </summary>
        public ILoginView View { get; set; }

        public string UserName
        {
            get
            {
                return mUserName;
            }
            set
            {
                mUserName = value;
                RaisePropertyChanged("UserName");
            }
        }

        public string Password
        {
            get
            {
                return mPassword;
            }
            set
            {
                mPassword = value;
                RaisePropertyChanged("Password");
            }
        }

        public bool IsShowPassword
        {
            get
            {
                return mIsShowPassword;
            }
            set
            {
                mIsShowPassword = value;
                RaisePropertyChanged("IsShowPassword");
            }
        }

        public string VersionText
        {
            get
            {
                return mVersionText;
            }
            set
            {
                mVersionText = value;
                RaisePropertyChanged("VersionText");
            }
        }

        /// <summary>
        /// Each initialization starts with the password masked and shows a fixed version string.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();
            IsShowPassword = false;
            VersionText = "Live (1.2.6)";
        }

        // Command

        public MvxCommand LoginClickCommand
        {
            get
            {
                // Created on first read and then reused, so every binding gets the same command
                // instance.
                if (mLoginClickCommand == null)
                {
                    mLoginClickCommand = new MvxCommand(LoginClick);
                }
                return mLoginClickCommand;
            }
        }

        private async void LoginClick()
        {
            if (View != null)
            {
                View.HideKeyboard();
            }

            // Without internet the tap ends here with a toast, before validation and before any
            // progress UI is shown.
            if (!NetworkConnectivity.HasInternetAccess)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.");
                return;
            }

            LoginData data = new LoginData
            {
                Username = UserName,
                Password = Password
            };

            var validator = new LoginValidator();
            // Only the first validation error is shown (see the else branch), trimmed of
            // surrounding whitespace.
            var results = validator.Validate(data);

            if (results.IsValid)
            {
                // Both indicators are hidden again after the API call whether or not it returned a
                // UserInfo.
                mPlatformService.ShowNetworkIndicator();
                mProgressService.ShowProgress();

                string udid = mPlatformService.GetDeviceUDID();
                string pushToken = mPlatformService.GetPushToken();

                // A result that is null or not a UserInfo skips straight to hiding the indicators,
                // with no message to the user.
                if (await mApiService.Login(UserName, Password, udid, "not_available", pushToken) is UserInfo data2)
                {
                    // Only status 1 counts as success; the credentials and user data are saved
                    // before any navigation starts.
                    if (data2.Status == 1)
                    {
                        await SecureStorage.Default.SetAsync(AppConstants.KUserPassword, Password);
                        // The whole UserInfo is stored as JSON under the "KUserData" key.
                        Settings.Set("KUserData", JsonConvert.SerializeObject(data2));

                        // Comparing with true means only an explicit true sends the user to change
                        // the password.
                        if (data2.IsNeedToChangePwd == true)
                        {
                            await mNavigationService.Navigate<ChangePasswordViewModel>();
                        }
                        else
                        {
                            // The presentation data names LoginViewModel as the parent and asks
                            // for ClearStackAndShow when showing the main screen.
                            await mNavigationService.Navigate<MainViewModel>(new PresentationData { ParentViewModel = typeof(LoginViewModel), Option = PresentationOption.ClearStackAndShow });
                        }
                    }
                    else
                    {
                        // A failed status with an empty message leaves the screen unchanged and
                        // shows nothing.
                        if (!string.IsNullOrEmpty(data2.Message))
                        {
                            // Status = 0
                            Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast(data2.Message);
                        }
                    }
                }

                mPlatformService.HideNetworkIndicator();
                mProgressService.HideProgress();
            }
            else
            {
                mMessageboxService.ShowToast(results.Errors.First().ErrorMessage.Trim());
            }
        }

        public MvxCommand ForgetPasswordClickCommand
        {
            get
            {
                if (mForgetPasswordClickCommand == null)
                {
                    mForgetPasswordClickCommand = new MvxCommand(ForgetPasswordClick);
                }
                return mForgetPasswordClickCommand;
            }
        }

        /// <summary>
        /// Opens the forgot-password screen and passes it no parameters.
        /// </summary>
        private async void ForgetPasswordClick()
        {
            //navigate to next page
            await mNavigationService.Navigate<ForgetPasswordViewModel>();
        }

        public MvxCommand ShowPasswordClickCommand
        {
            get
            {
                if (mShowPasswordClickCommand == null)
                {
                    mShowPasswordClickCommand = new MvxCommand(ShowPasswordClick);
                }
                return mShowPasswordClickCommand;
            }
        }

        private void ShowPasswordClick()
        {
            // Flips the flag; the setter raises PropertyChanged so bound views can switch masking.
            IsShowPassword = !IsShowPassword;
        }

        /// <summary>
        /// The browser sign-in's redirect (LoginView.OnNewIntent): the code is exchanged for a token
        /// and the signed-in account's e-mail becomes the user name. An unknown state or a failed
        /// exchange leaves the screen as it is.
        /// </summary>
        public async Task HandleOidcCallbackAsync(string code, string state)
        {
            // A new helper with freshly created options is built on every callback.
            var oidcHelper = new OidcHelper(OidcOptions.Create());
            var token = await oidcHelper.GetTokenAsync(code, state);
            // A missing token or a token without an access token ends the method silently.
            if (token?.AccessToken == null)
            {
                return;
            }

            // The access token is used only to fetch the account's profile; it is not stored here.
            var userInfo = await oidcHelper.GetUserInfoAsync(token.AccessToken);
            // UserName changes only when an e-mail is present; the password is not touched and no
            // login call is made here.
            if (!string.IsNullOrEmpty(userInfo?.Email))
            {
                UserName = userInfo.Email;
            }
        }
    }
}

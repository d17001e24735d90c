/*
 * Backs the forgotten-password screen. SendClick first checks internet access, then validates
 * Email with EmailValidator, then asks mApiService to send a reset email. A confirmed send shows a
 * toast and closes the view model. A validation failure shows its first error as a toast, and no
 * connection shows a toast and stops before validation.
 */
using System;
using FluentValidation.Results;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Velvivex.Core.Helpers;
using Velvivex.Core.Models;
using Velvivex.Core.Services;
using Velvivex.Core.Validators;
using System.Linq;

namespace Velvivex.Core.ViewModels
{
    public class ForgetPasswordViewModel : BaseViewModel
    {
        private string mEmail;
        private MvxCommand mSendClickCommand;

        public ForgetPasswordViewModel(IMvxNavigationService navigationService, 
                                       IMessageboxService messageboxService, 
                                       IPlatformService platformService,
                                       IProgressService progressService,
                                       IApiService apiService,
                                       ICacheService cacheService) : base(navigationService, messageboxService, progressService, platformService, apiService, cacheService)
        {

        }

        public string Email
        {
            get { return mEmail; }
            set
            {
                mEmail = value;
                RaisePropertyChanged(() => Email);
            }
        }

        public override async System.Threading.Tasks.Task Initialize()
        {
            await base.Initialize();
        }

        public MvxCommand SendClickCommand => mSendClickCommand ?? (mSendClickCommand = new MvxCommand(SendClick));
        private async void SendClick()
        {
            // Checked first, so no validation or request happens while offline.
            if (!NetworkConnectivity.HasInternetAccess)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }

            var data = new EmailData { Email = Email };
            var validator = new EmailValidator();
            ValidationResult validation = validator.Validate(data);
            if (validation.IsValid)
            {
                // Both indicators stay shown for the whole call and are hidden afterwards whatever
                // the result; a null response or IsSent false hides them with no message.
                mPlatformService.ShowNetworkIndicator();
                mProgressService.ShowProgress();
                var response = await mApiService.ForgetPassword(Email);
                if (response != null && response.IsSent)
                {
                    mMessageboxService.ShowToast("Reset Password email has been sent", 1500);
                    // The close is awaited before the indicators are hidden.
                    await mNavigationService.Close(this);
                }
                mPlatformService.HideNetworkIndicator();
                mProgressService.HideProgress();
            }
            else
            {
                // Only the first validation error is shown, with surrounding whitespace trimmed.
                mMessageboxService.ShowToast(validation.Errors.First().ErrorMessage.Trim(), 1500);
            }
        }
    }
}

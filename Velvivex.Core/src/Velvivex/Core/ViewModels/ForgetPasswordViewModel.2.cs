/*
 * Sends a password-reset request for the entered email address. SendClick checks connectivity
 * first, then validates the address with EmailValidator, shows the network indicator and progress,
 * and calls ForgetPassword on the API service. It closes the screen only when the response reports
 * the email as sent.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using velvivex.core.Models;
using velvivex.core.Services;
using FluentValidation.Results;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using velvivex.core.Validators;
using Plugin.Connectivity;

namespace velvivex.core.ViewModels
{
	public class ForgetPasswordViewModel : BaseViewModel
	{
		string mEmail;
		MvxCommand mSendClickCommand;

		public ForgetPasswordViewModel(IMvxNavigationService navigationService,
		                               IMessageboxService messageboxService,
		                               IPlatformService platformService,
		                               IProgressService progressService,
		                               IApiService apiService,
		                               ICacheService cacheService) 
			: base(navigationService, messageboxService, progressService, platformService, apiService, cacheService)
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

		public override async Task Initialize()
		{
			await base.Initialize();
		}

		public MvxCommand SendClickCommand
		{
			get { return mSendClickCommand ?? (mSendClickCommand = new MvxCommand(SendClick)); }
		}

		async void SendClick()
		{
			// When the device is offline a toast is shown and the method stops before validation
			// or any API call.
			if (!CrossConnectivity.Current.IsConnected)
			{
				Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
				return;
			}

			EmailData data = new EmailData() { Email = this.Email };
			EmailValidator validator = new EmailValidator();
			ValidationResult result = validator.Validate(data);

			if (result.IsValid)
			{
				mPlatformService.ShowNetworkIndicator();

				// When ShowProgress returns false, the request is abandoned and nothing is sent.
				if (!mProgressService.ShowProgress())
				{
					return;
				}

				ForgetPasswordResponse response =
				await mApiService.ForgetPassword(Email);

				// A null or not-sent response shows no message and leaves the screen open. The
				// indicator and progress are hidden in both cases.
				if (response != null && response.IsSent)
				{
					mMessageboxService.ShowToast("Reset Password email has been sent", 1500);
					await mNavigationService.Close(this);
				}

				mPlatformService.HideNetworkIndicator();
				mProgressService.HideProgress();
			}
			else
			{
				// Only the first validation error is shown, trimmed.
				mMessageboxService.ShowToast(result.Errors.First().ErrorMessage.Trim(), 1500);
			}
		}
	}
}

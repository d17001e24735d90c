/*
 * A view model with no state or commands of its own. It hands the six injected services to
 * BaseViewModel, and its Initialize only awaits the base initialization.
 */
using System;
using velvivex.core.Services;
using System.Threading.Tasks;
using MvvmCross.Core.Navigation;

namespace velvivex.core.ViewModels
{
	public class OtRequestDetailViewModel : BaseViewModel
	{
		public OtRequestDetailViewModel (
			IMvxNavigationService navigationService, 
			IMessageboxService messageboxService, 
			IPlatformService platformService, 
			IProgressService progressService,
			IApiService apiService,
			ICacheService cacheService) : 
			base(navigationService, messageboxService, progressService, platformService, apiService, cacheService)
		{
			
		}

		/// <summary>
		/// Nothing is loaded here beyond what the base class does.
		/// </summary>
		public override async Task Initialize ()
		{
			await base.Initialize();
		}
	}
}

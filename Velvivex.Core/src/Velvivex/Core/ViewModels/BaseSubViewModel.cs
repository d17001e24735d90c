/*
 * Adds nothing to BaseViewModel. It takes the platform service before the progress service and
 * passes them to the base in the base's order.
 */
using Velvivex.Core.Services;
using MvvmCross.Navigation;

namespace Velvivex.Core.ViewModels
{
    public class BaseSubViewModel : BaseViewModel
    {
        public BaseSubViewModel(IMvxNavigationService navigationService, IMessageboxService messageboxService, IPlatformService platformService, IProgressService progressService, IApiService apiService, ICacheService cacheService)
            : base(navigationService, messageboxService, progressService, platformService, apiService, cacheService)
        {
        }
    }
}

/*
 * Base for view models shown inside the main screen; it adds no members and passes its six
 * services straight to BaseViewModel, in the order that constructor takes them.
 */
using velvivex.core.Services;
using MvvmCross.Core.Navigation;

namespace velvivex.core.ViewModels
{
    public class BaseSubViewModel : BaseViewModel
    {
        public BaseSubViewModel(IMvxNavigationService navigationService, IMessageboxService messageboxService, IPlatformService platformService, IProgressService progressService, IApiService apiService, ICacheService cacheService) : base(navigationService, messageboxService, progressService, platformService, apiService, cacheService)
        {
        }
    }
}

/*
 * A start-screen view model that adds nothing to its base class: it passes the six injected
 * services on and otherwise defers to the base for initialization and view-appearance handling.
 */
using MvvmCross.Core.ViewModels;
using System.Threading.Tasks;
using velvivex.core.Services;
using MvvmCross.Core.Navigation;

namespace velvivex.core.ViewModels
{
    public class StartViewModel : BaseViewModel
    {
        public StartViewModel(IMvxNavigationService navigationService,
                              IMessageboxService messageboxService,
                              IPlatformService platformService,
                              IProgressService progressService,
                              IApiService apiService,
                              ICacheService cacheService) 
            : base(navigationService, messageboxService, progressService, platformService, apiService, cacheService)
        {

        }

        public override async Task Initialize()
        {
            await base.Initialize();
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
        }
    }
}

/*
 * Detail screen view model for an OT request that only forwards its services to BaseViewModel and
 * runs the base initialization.
 */
using MvvmCross.Navigation;
using Velvivex.Core.Services;
using System.Threading.Tasks;
namespace Velvivex.Core.ViewModels
{
    public class OtRequestDetailViewModel : BaseViewModel
    {
        public OtRequestDetailViewModel(IMvxNavigationService navigationService,
                                        IMessageboxService messageboxService,
                                        IPlatformService platformService,
                                        IProgressService progressService,
                                        IApiService apiService, ICacheService cacheService)
            : base(navigationService, messageboxService, progressService, platformService, apiService,cacheService)
        {
        }

        /// <summary>
        /// Adds no work of its own; initialization is whatever BaseViewModel.Initialize does.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();
        }
    }
}

/*
 * A start screen view model that only passes its six services to BaseViewModel and forwards
 * Initialize and ViewAppeared to the base class, adding no state or behaviour of its own.
 */
using Velvivex.Core.Services;
using Velvivex.Core.ViewModels;
using MvvmCross.Navigation;
using System;

namespace Velvivex.Core.ViewModels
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

        public override async System.Threading.Tasks.Task Initialize()
        {            
            await base.Initialize();
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
        }
    }
}

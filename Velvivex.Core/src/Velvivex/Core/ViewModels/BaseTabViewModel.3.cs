/*
 * Base for view models shown as tabs. Alongside the shared services, it adds the parent view model
 * type and the tab index, the same kinds of values that PresentationData carries as
 * ParentViewModel and TabbarIndex.
 */
using velvivex.core.Services;
using MvvmCross.Core.Navigation;
using System;

namespace velvivex.core.ViewModels
{
    public abstract class BaseTabViewModel : BaseViewModel
    {
        public BaseTabViewModel(IMvxNavigationService navigationService,
                                IMessageboxService messageboxService,
                                IProgressService progressService,
                                IPlatformService platformService,
                                IApiService apiService,
                                ICacheService cacheService)
            : base(navigationService, messageboxService, progressService, platformService, apiService, cacheService)
        {
        }

        public Type ParentVMType { get; set; }
        public int TabIndex { get; set; }
    }
}

/*
 * Base for view models that take a parameter and return a result, building on BaseViewModelResult
 * for the closing side. Prepare discards the parameter, so subclasses receive it through
 * Initialize(TParameter), and Initialize() only forwards to the base. The
 * CustomMvxNavigationExtensions overload with parameter and result type arguments targets this
 * kind of view model.
 */
using velvivex.core.Services;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using System.Threading.Tasks;

namespace velvivex.core.ViewModels
{
    public abstract class BaseViewModel<TParameter, TResult> : BaseViewModelResult<TResult>, IMvxViewModel<TParameter, TResult>
        where TParameter : class
        where TResult : class
    {
        public BaseViewModel(IMvxNavigationService navigationService,
                     IMessageboxService messageboxService,
                     IProgressService progressService,
                     IPlatformService platformService,
                     IApiService apiService,
                     ICacheService cacheService)
        : base(navigationService, messageboxService, progressService, platformService, apiService, cacheService)
        {
        }

        public override Task Initialize()
        {
            return base.Initialize();
        }

        public abstract Task Initialize(TParameter parameter);

        public void Prepare(TParameter parameter)
        {
        }
    }
}

/*
 * Base for view models that take a navigation parameter but return no result. Unlike the other
 * parameter bases, Prepare is abstract here, so each subclass must decide what to do with the
 * parameter, and Initialize only forwards to BaseViewModel.
 */
using velvivex.core.Services;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;

namespace velvivex.core.ViewModels
{
    public abstract class BaseViewModel<TParameter> : BaseViewModel, IMvxViewModel<TParameter> where TParameter : class
    {
        public BaseViewModel(IMvxNavigationService navigationService,
                     IMessageboxService messageboxService,
                     IProgressService progressService,
                     IPlatformService platformService,
                     IApiService apiService,
                     ICacheService cacheService)
        :base(navigationService,messageboxService,progressService,platformService,apiService,cacheService)
        {
        }

		public override System.Threading.Tasks.Task Initialize()
		{
			return base.Initialize();
		}

		public abstract void Prepare(TParameter parameter);
    }
}

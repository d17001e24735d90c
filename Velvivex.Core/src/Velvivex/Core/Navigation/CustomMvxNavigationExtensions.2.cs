/*
 * Adds Navigate overloads that take a PresentationData instead of a raw bundle, for plain,
 * parameter, result and parameter-plus-result view models. Each overload serializes the options
 * with CreatePresentationBundle and forwards to the matching IMvxNavigationService.Navigate as its
 * presentation bundle, so a presenter can read them back through PresentationOptions.
 */
using System.Threading;
using System.Threading.Tasks;
using velvivex.core.ViewModels;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Navigation;

namespace velvivex.core.Navigation {
	public static class CustomMvxNavigationExtensions {
		/// <summary>
		/// options must not be null, because CreatePresentationBundle is called on it directly.
		/// </summary>
		public static Task Navigate<TViewModel> (this IMvxNavigationService navigationService, PresentationData options) where TViewModel : BaseViewModel {
			return navigationService.Navigate<TViewModel> (options.CreatePresentationBundle ());
		}

		public static Task Navigate<TViewModel, TParameter> (this IMvxNavigationService navigationService, TParameter param, PresentationData options)
            where TViewModel : IMvxViewModel<TParameter>
			where TParameter : class {
			return navigationService.Navigate<TViewModel, TParameter> (param, options.CreatePresentationBundle ());
		}

        public static Task<TResult> Navigate<TViewModel, TResult>(this IMvxNavigationService navigationService, PresentationData options)
			where TViewModel : IMvxViewModelResult<TResult>
			where TResult : class {
			// The result overloads pass default(CancellationToken), so the returned task cannot be
			// cancelled from here.
			return navigationService.Navigate<TViewModel, TResult> (options.CreatePresentationBundle (), default(CancellationToken));
		}

        public static Task<TResult> Navigate<TViewModel, TParameter, TResult>(this IMvxNavigationService navigationService, TParameter param, PresentationData options)
            where TViewModel : IMvxViewModel<TParameter, TResult>
            where TParameter : class
            where TResult : class
		{
			return navigationService.Navigate<TViewModel, TParameter, TResult> (param, options.CreatePresentationBundle (), default(CancellationToken));
		}
	}
}

// Stand-in for MvvmCross.Navigation.MvxNavigationService of MvvmCross 9.0: loads the view model
// (constructor injection, Prepare, Initialize) and hands it to the presenter as an instance request
// that carries the presentation bundle.
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.IoC;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Navigation
{
    public class MvxNavigationService : IMvxNavigationService
    {
        private readonly IMvxViewModelLoader mViewModelLoader;
        private readonly IMvxViewDispatcher mViewDispatcher;

        public MvxNavigationService(IMvxViewModelLoader viewModelLoader, IMvxViewDispatcher viewDispatcher, IMvxIoCProvider iocProvider)
        {
            mViewModelLoader = viewModelLoader;
            mViewDispatcher = viewDispatcher;
        }

        public Task<bool> Navigate<TViewModel>(IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModel
        {
            var request = new MvxViewModelRequest(typeof(TViewModel), null, presentationBundle);
            return Show(mViewModelLoader.LoadViewModel(request, null), request);
        }

        public Task<bool> Navigate<TViewModel, TParameter>(TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModel<TParameter>
        {
            var request = new MvxViewModelRequest(typeof(TViewModel), null, presentationBundle);
            return Show(mViewModelLoader.LoadViewModel(request, param, null), request);
        }

        public Task<bool> Close(IMvxViewModel viewModel, CancellationToken cancellationToken = default)
        {
            return mViewDispatcher.CloseViewModel(viewModel);
        }

        private Task<bool> Show(IMvxViewModel viewModel, MvxViewModelRequest request)
        {
            return mViewDispatcher.ShowViewModel(new MvxViewModelInstanceRequest(viewModel)
            {
                ParameterValues = request.ParameterValues,
                PresentationValues = request.PresentationValues,
            });
        }
    }
}

// Stand-in for MvvmCross.ViewModels.IMvxViewModelLoader / MvxViewModelLoader of MvvmCross 9.0:
// builds a view model through the container, then runs Prepare and starts Initialize.
using MvvmCross.IoC;
using MvvmCross.Navigation.EventArguments;

namespace MvvmCross.ViewModels
{
    public interface IMvxViewModelLoader
    {
        IMvxViewModel LoadViewModel(MvxViewModelRequest request, IMvxBundle savedState, IMvxNavigateEventArgs navigationArgs = null);
        IMvxViewModel LoadViewModel<TParameter>(MvxViewModelRequest request, TParameter param, IMvxBundle savedState, IMvxNavigateEventArgs navigationArgs = null);
    }

    public class MvxViewModelLoader : IMvxViewModelLoader
    {
        private readonly IMvxIoCProvider mIoCProvider;

        public MvxViewModelLoader(IMvxIoCProvider iocProvider)
        {
            mIoCProvider = iocProvider;
        }

        /// <summary>An instance request gives back its (already loaded) view model as it is.</summary>
        public IMvxViewModel LoadViewModel(MvxViewModelRequest request, IMvxBundle savedState, IMvxNavigateEventArgs navigationArgs = null)
        {
            if (request is MvxViewModelInstanceRequest instanceRequest && instanceRequest.ViewModelInstance != null)
                return instanceRequest.ViewModelInstance;
            // This stub ignores savedState and navigationArgs, unlike MvvmCross, which reloads the
            // view model's state from savedState.
            var viewModel = (IMvxViewModel)mIoCProvider.IoCConstruct(request.ViewModelType);
            viewModel.Prepare();
            viewModel.InitializeTask = viewModel.Initialize();
            return viewModel;
        }

        public IMvxViewModel LoadViewModel<TParameter>(MvxViewModelRequest request, TParameter param, IMvxBundle savedState, IMvxNavigateEventArgs navigationArgs = null)
        {
            var viewModel = (IMvxViewModel<TParameter>)mIoCProvider.IoCConstruct(request.ViewModelType);
            viewModel.Prepare();
            viewModel.Prepare(param);
            viewModel.InitializeTask = viewModel.Initialize();
            return viewModel;
        }
    }
}

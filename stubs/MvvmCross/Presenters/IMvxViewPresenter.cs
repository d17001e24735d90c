// Stand-in for MvvmCross.Presenters.IMvxViewPresenter of MvvmCross 9.0: shows and closes the views
// of view models. The platform supplies it (MvxSetup.CreateViewPresenter).
using System.Threading.Tasks;
using MvvmCross.ViewModels;

namespace MvvmCross.Presenters
{
    public interface IMvxViewPresenter
    {
        Task<bool> Show(MvxViewModelRequest request);
        Task<bool> Close(IMvxViewModel viewModel);
    }
}

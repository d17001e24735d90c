// Stand-in for MvvmCross.Views.IMvxViewDispatcher / MvxViewDispatcher of MvvmCross 9.0: passes
// show and close requests to the presenter on the main thread.
using System.Threading.Tasks;
using MvvmCross.Base;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace MvvmCross.Views
{
    public interface IMvxViewDispatcher
    {
        Task<bool> ShowViewModel(MvxViewModelRequest request);
        Task<bool> CloseViewModel(IMvxViewModel viewModel);
    }

    public class MvxViewDispatcher : IMvxViewDispatcher
    {
        private readonly IMvxViewPresenter mPresenter;
        private readonly IMvxMainThreadAsyncDispatcher mMainThread;

        public MvxViewDispatcher(IMvxViewPresenter presenter, IMvxMainThreadAsyncDispatcher mainThread)
        {
            mPresenter = presenter;
            mMainThread = mainThread;
        }

        public async Task<bool> ShowViewModel(MvxViewModelRequest request)
        {
            var shown = false;
            await mMainThread.ExecuteOnMainThreadAsync(async () => shown = await mPresenter.Show(request));
            return shown;
        }

        public async Task<bool> CloseViewModel(IMvxViewModel viewModel)
        {
            var closed = false;
            await mMainThread.ExecuteOnMainThreadAsync(async () => closed = await mPresenter.Close(viewModel));
            return closed;
        }
    }
}

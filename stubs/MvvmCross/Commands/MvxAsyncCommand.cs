// Stand-in for MvvmCross.Commands.MvxAsyncCommand of MvvmCross 9.0: runs a task; unless concurrent
// runs are allowed, it cannot execute again while one is running.
using System;
using System.Threading.Tasks;

namespace MvvmCross.Commands
{
    public class MvxAsyncCommand : MvxCommandBase, IMvxCommand
    {
        private readonly Func<Task> mExecute;
        private readonly Func<bool> mCanExecute;
        private readonly bool mAllowConcurrentExecutions;
        private int mRunning;

        public MvxAsyncCommand(Func<Task> execute, Func<bool> canExecute = null, bool allowConcurrentExecutions = false)
        {
            mExecute = execute;
            mCanExecute = canExecute;
            mAllowConcurrentExecutions = allowConcurrentExecutions;
        }

        public bool IsRunning => mRunning > 0;

        public bool CanExecute() => (mAllowConcurrentExecutions || !IsRunning) && (mCanExecute == null || mCanExecute());
        public bool CanExecute(object parameter) => CanExecute();

        public async Task ExecuteAsync(object parameter = null)
        {
            if (!CanExecute())
                return;
            mRunning++;
            RaiseCanExecuteChanged();
            try
            {
                await mExecute();
            }
            finally
            {
                mRunning--;
                RaiseCanExecuteChanged();
            }
        }

        public async void Execute(object parameter) => await ExecuteAsync(parameter);
    }
}

// Stand-in for MvvmCross.Commands.MvxCommand and MvxCommand<T> of MvvmCross 9.0: run an action when
// CanExecute allows it.
using System;

namespace MvvmCross.Commands
{
    public abstract class MvxCommandBase
    {
        /// <summary>
        /// CanExecuteChanged handlers are held by strong references in this stub, unlike MvvmCross,
        /// which by default keeps them through a weak command helper.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }

    public class MvxCommand : MvxCommandBase, IMvxCommand
    {
        private readonly Action mExecute;
        private readonly Func<bool> mCanExecute;

        public MvxCommand(Action execute, Func<bool> canExecute = null)
        {
            mExecute = execute;
            mCanExecute = canExecute;
        }

        public bool CanExecute() => mCanExecute == null || mCanExecute();
        public bool CanExecute(object parameter) => CanExecute();

        public void Execute()
        {
            if (CanExecute())
                mExecute();
        }

        public void Execute(object parameter) => Execute();
    }

    public class MvxCommand<T> : MvxCommandBase, IMvxCommand
    {
        private readonly Action<T> mExecute;
        private readonly Func<T, bool> mCanExecute;

        public MvxCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            mExecute = execute;
            mCanExecute = canExecute;
        }

        public bool CanExecute(T parameter) => mCanExecute == null || mCanExecute(parameter);
        public bool CanExecute(object parameter) => CanExecute(parameter is T value ? value : default);

        public void Execute(T parameter)
        {
            if (CanExecute(parameter))
                mExecute(parameter);
        }

        public void Execute(object parameter) => Execute(parameter is T value ? value : default);
    }
}

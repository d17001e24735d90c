// Stand-in for MvvmCross.Commands.IMvxCommand of MvvmCross 9.0: a bindable command whose
// CanExecute state can be re-announced.
using System.Windows.Input;

namespace MvvmCross.Commands
{
    public interface IMvxCommand : ICommand
    {
        void RaiseCanExecuteChanged();
    }
}

/*
 * An empty MvxViewModel subclass that serves as the shared base for item view models such as
 * AttachmentItemViewModel.
 */
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using MvvmCross;

namespace Velvivex.Core.ViewModels.Items
{
    public class BaseItemViewModel : MvxViewModel
    {
        public BaseItemViewModel()
        {

        }
    }
}

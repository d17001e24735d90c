using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace velvivex.core.ViewModels.Items
{
    /// <summary>
    /// Common base for list-row view models. It adds no members of its own.
    /// </summary>
    public class BaseItemViewModel : MvxViewModel
    {
        public BaseItemViewModel()
        {

        }
    }
}

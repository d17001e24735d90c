/*
 * A single hook letting the view model dismiss the keyboard on OT request screens.
 */
namespace Velvivex.Core.ViewModels
{
    public interface IOtRequestView
    {
        void HideKeyboard();
    }
}

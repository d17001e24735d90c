/*
 * A single hook letting the view model dismiss the keyboard on the search screen.
 */
namespace Velvivex.Core.ViewModels
{
    public interface ISearchView
    {
        void HideKeyboard();
    }
}

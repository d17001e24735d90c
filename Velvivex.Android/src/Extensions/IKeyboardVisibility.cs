/*
 * Callback that receives isOpen when keyboard visibility changes.
 */
namespace Velvivex.Android.Extensions
{
    public interface IKeyboardVisibility
    {
        void OnKeyboardVisibilityChanged(bool isOpen);
    }
}

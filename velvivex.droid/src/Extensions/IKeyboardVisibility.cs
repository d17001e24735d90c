/*
 * Callback contract for reacting when the on-screen keyboard opens or closes.
 */
namespace velvivex.droid.Extensions
{
    public interface IKeyboardVisibility
    {
        void OnKeyboardVisibilityChanged(bool isOpen);
    }
}

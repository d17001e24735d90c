/*
 * Foreground and Background app states, kept in the messengers namespace.
 */
namespace velvivex.core.Messengers
{
    public enum AppState
    {
        Foreground,
        Background
    }
}

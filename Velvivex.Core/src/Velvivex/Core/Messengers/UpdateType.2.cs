/*
 * General change kinds: Add, Update, Delete and Refresh.
 */
namespace velvivex.core.Messengers
{
    public enum UpdateType
    {
        Add,
        Update,
        Delete,
        Refresh
    }
}

/*
 * Four change kinds for claim items: Add, Refresh, Delete and Replace.
 */
namespace velvivex.core.Messengers
{
    public enum ClaimItemType
    {
        Add,
        Refresh,
        Delete,
        Replace
    }
}

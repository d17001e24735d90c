/*
 * Claim status values, implicitly numbered 0 to 3 in declaration order, so reordering them changes
 * those numbers.
 */
namespace Velvivex.Core.Enums
{
    public enum ClaimStatus
    {
        Accepted,
        Requesting,
        Reject,
        ShowAll
    }
}

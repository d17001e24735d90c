/*
 * Lists the claim states Accepted, Requesting and Reject, plus ShowAll.
 */
namespace velvivex.core.Enums
{
    public enum ClaimStatus
    {
        Accepted,
        Requesting,
        Reject,
        ShowAll
    }
}

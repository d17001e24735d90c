/*
 * Names the three claim kinds: OT, Allowance and Transport.
 */
namespace velvivex.core.Enums
{
    public enum ClaimType
    {
        OT,
        Allowance,
        Transport
    }
}

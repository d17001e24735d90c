/*
 * Claim categories, implicitly numbered 0 to 2 in declaration order.
 */
namespace Velvivex.Core.Enums
{
    public enum ClaimType
    {
        OT,
        Allowance,
        Transport
    }
}

/*
 * Overtime claim day kinds, implicitly numbered 0 to 2 in declaration order.
 */
namespace Velvivex.Core.Enums
{
    public enum OTClaimType
    {
        Off,
        Rest,
        Leave
    }
}

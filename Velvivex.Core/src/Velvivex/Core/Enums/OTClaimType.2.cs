/*
 * Three OT day categories: Off, Rest and Leave.
 */
namespace velvivex.core.Enums
{
    public enum OTClaimType
    {
        Off,
        Rest,
        Leave,
    }
}

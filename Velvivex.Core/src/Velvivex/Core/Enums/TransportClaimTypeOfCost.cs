/*
 * Transport cost kinds for claims, implicitly numbered 0 to 4 in declaration order.
 */
namespace Velvivex.Core.Enums
{
    public enum TransportClaimTypeOfCost
    {
        Bus,
        MRT,
        Taxi,
        Parking,
        ERP
    }
}

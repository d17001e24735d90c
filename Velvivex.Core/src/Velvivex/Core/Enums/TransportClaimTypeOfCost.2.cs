/*
 * Five transport cost kinds: Bus, MRT, Taxi, Parking and ERP.
 */
namespace velvivex.core.Enums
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

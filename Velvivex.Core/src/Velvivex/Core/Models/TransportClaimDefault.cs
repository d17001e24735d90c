/*
 * Default values for a transport claim: an optional odometer reading, a vehicle number and a
 * DestinationFrom text.
 */
namespace Velvivex.Core.Models
{
    public class TransportClaimDefault
    {
        public int? DefaultOdometer { get; set; }
        public string DefaultVehicleNumber { get; set; }
        public string DestinationFrom { get; set; }
    }
}

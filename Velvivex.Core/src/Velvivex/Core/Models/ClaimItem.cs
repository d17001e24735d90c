/*
 * Describes one claim line, which may hold times, an allowance type, a linked OTRequest, travel
 * details with distance, odometer readings and vehicle, and an amount.
 */
using System;

namespace Velvivex.Core.Models
{
    public class ClaimItem
    {
        public string ClaimTypeText { get; set; }
        public int ClaimType { get; set; }
        public DateTime? StartDateTime { get; set; }
        public DateTime? EndDateTime { get; set; }
        /// <summary>
        /// AllowanceType and TransportType are public fields rather than properties;
        /// Newtonsoft.Json still serializes them, but code that reflects over properties alone will
        /// not see them.
        /// </summary>
        public AllowanceType AllowanceType;
        public string ObjectID { get; set; }
        public string ObjectNumber { get; set; }
        public DateTime? CreatedDateTime { get; set; }
        public OTRequest OTRequest { get; set; }
        public string Remarks { get; set; }
        public string ClaimTypeID { get; set; }
        public string DestinationFrom { get; set; }
        public string DestinationTo { get; set; }
        public double? Distance { get; set; }
        public double? Amount { get; set; }
        public int? OdometerFrom { get; set; }
        public int? OdometerTo { get; set; }
        public string VehicleNumber { get; set; }
        public TransportType TransportType;
    }
}

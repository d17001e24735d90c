/*
 * Criteria for listing OT requests: OT type, job type and reason IDs, a status string, and a date
 * range whose ends are nullable.
 */
using System;

namespace Velvivex.Core.Models
{
    public class OTRequestFilter
    {
        public string OTType { get; set; }
        public string JobTypeID { get; set; }
        public string ReasonForOTID { get; set; }
        public DateTime? FromDateTime { get; set; }
        public DateTime? EndDateTime { get; set; }
        public string Status { get; set; }
    }
}

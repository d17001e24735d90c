/*
 * Data holder for an OT request: the technician, OT type, nullable start and end times, reason,
 * job type, current activity, hour figures, remarks and audit fields. The hour figures are
 * nullable floats, so zero and missing are different values. IsChargeableToCustomer is text rather
 * than a bool.
 */
using System;
using Velvivex.Core.Helpers;

namespace Velvivex.Core.Models
{
    public class OTRequest
    {
        public Technician Technician { get; set; }
        public string OTType { get; set; }
        public DateTime? StartDateTime { get; set; }
        public DateTime? EndDateTime { get; set; }
        public Reason ReasonForOT { get; set; }
        public string CurrentActivityName { get; set; }
        public string ObjectID { get; set; }
        public string ObjectNumber { get; set; }
        public int? VersionNumber { get; set; }
        public DateTime? CreatedDateTime { get; set; }
        public OTJobType OTJobType { get; set; }
        public CurrentActivity CurrentActivity { get; set; }

        public float? ActualOTHours { get; set; }
        public float? TotalOTHours { get; set; }
        public float? CurrentOTHours { get; set; }
        public float? BreakTime { get; set; }

        public string IsChargeableToCustomer { get; set; }

        public string Remarks { get; set; }

        public bool? IsDeletable { get; set; }
        public string ModifiedUser { get; set; }
        public DateTime? ModifiedDateTime { get; set; }
        public string CreatedUser { get; set; }

        public string AssignedUsersString { get; set; }
        
    }
}

/*
 * One status period for a technician: nullable start and end times, a status string, IsStopWorking
 * as text, the Technician, and version and creation fields.
 */
using System;

namespace Velvivex.Core.Models
{
    public class TechnicianMovementHistory
    {
        public string ObjectID { get; set; }
        public string ObjectName { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        public string Status { get; set; }
        public string IsStopWorking { get; set; }
        public Technician Technician { get; set; }

        public int VersionNumber { get; set; }
        public DateTime? CreatedDateTime { get; set; }
    }
}

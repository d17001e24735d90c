/*
 * One history entry for equipment work. It holds the ObjectNumber and ERPPRNumber identifiers, the
 * service type as a Code, the technician and TMSCode, the work description, status text and defect
 * cause. It also holds nullable scheduled, created and modified times and the last modifying user.
 */
using System;

namespace velvivex.core.Models
{
    public class EquipmentMovementHistory
    {
        public string ObjectNumber { get; set; }
        public string ERPPRNumber { get; set; }
        public Code TypeOfService { get; set; }
        public string TechnicianCode { get; set; }
        public string TMSCode { get; set; }
        public string WorkDescription { get; set; }
        public string StatusString { get; set; }
        public string DefectCause { get; set; }
        public DateTime? ScheduledStartDateTime { get; set; }
        public string ObjectID { get; set; }
        public DateTime? CreatedDateTime { get; set; }
        public DateTime? ModifiedDateTime { get; set; }
        public string ModifiedUser { get; set; }
    }
}

/*
 * Describes one history record for equipment: its number, ERPPRNumber, service type, technician
 * and TMSCode, work and defect text, status text, schedule and audit times.
 */
using System;
namespace Velvivex.Core.Models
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
        /// <summary>
        /// These times are nullable, so a missing value stays null rather than becoming
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? ScheduledStartDateTime { get; set; }
        public string ObjectID { get; set; }
        public DateTime? CreatedDateTime { get; set; }
        public DateTime? ModifiedDateTime { get; set; }
        public string ModifiedUser { get; set; }
    }
}

/*
 * Data holder for a technician, with display helpers that substitute "--" for a null name, number
 * or code.
 */
using System;

namespace Velvivex.Core.Models
{
    public class Technician
    {
        public string ObjectID { get; set; }
        public string ObjectName { get; set; }
        public string ObjectNumber { get; set; }
        public string TechnicianID { get; set; }
        public string TechnicianName { get; set; }
        public string TechnicianCode { get; set; }
        public string CurrentStatus { get; set; }

        public float? ActualOTHours { get; set; }

        public string HandledName => TechnicianName ?? "--";
        public string HandledNumber => ObjectNumber ?? "--";
        public string HandledTechnicianCode => TechnicianCode ?? "--";

        public override string ToString()
        {
            return HandledName;
        }

        /// <summary>
        /// ActualOTHours counts as 0 when null and is rounded to two places. For example, number
        /// 17, name Crew A and 3.456 hours give "17 - Crew A (3.46)".
        /// </summary>
        public string DropdownText => $"{HandledNumber} - {HandledName} ({Math.Round( (ActualOTHours ?? 0), 2)})";

        public string DropdownText2 => $"{HandledTechnicianCode} - {HandledName}";
    }
}

/*
 * Holds optional criteria for a job list: status text, identifiers for route, equipment, location
 * and lookup codes, a description text, and from and to bounds for four date fields.
 */
using System;

namespace Velvivex.Core.Models
{
    public class JobFilter
    {
        public string Status { get; set; }
        public string RouteID { get; set; }
        public string EquipmentID { get; set; }
        public string LocationID { get; set; }
        public string TypeOfWorkID { get; set; }
        public string TypeOfServiceID { get; set; }
        public string TypeOfProblemID { get; set; }
        public string CauseOfProblemID { get; set; }
        public string ResolutionID { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Each range is a From and To pair of nullable dates, so either bound can be missing on
        /// its own.
        /// </summary>
        public DateTime? ActualStartDateTimeFrom { get; set; }
        public DateTime? ActualStartDateTimeTo { get; set; }

        public DateTime? ActualEndDateTimeFrom { get; set; }
        public DateTime? ActualEndDateTimeTo { get; set; }

        public DateTime? ScheduleStartDateTimeFrom { get; set; }
        public DateTime? ScheduleStartDateTimeTo { get; set; }

        public DateTime? ScheduleEndDateTimeFrom { get; set; }
        public DateTime? ScheduleEndDateTimeTo { get; set; }

    }
}

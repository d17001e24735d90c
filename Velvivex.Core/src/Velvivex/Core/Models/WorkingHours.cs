/*
 * Hour figures: OT hours, break time, actual OT hours and the month's total OT hours, as
 * non-nullable floats that default to 0.
 */
namespace Velvivex.Core.Models
{
    public class WorkingHours
    {
        public float OTHours { get; set; }
        public float BreakTime { get; set; }
        public float ActualOTHours { get; set; }
        public float TotalOTHoursOfTheMonth { get; set; }
    }

}

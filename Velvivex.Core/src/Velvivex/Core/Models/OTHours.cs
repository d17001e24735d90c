/*
 * Holds current, break, actual and total OT hours as nullable floats.
 */
namespace Velvivex.Core.Models
{
	public class OTHours
	{
		public float? CurrentOTHours { get; set; }
		public float? BreakTime { get; set; }
		public float? ActualOTHours { get; set; }
		public float? TotalOTHours { get; set; }
	}
}

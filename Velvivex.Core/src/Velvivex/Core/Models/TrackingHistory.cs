/*
 * Records a technician status entry with an optional start time and with longitude and latitude
 * held as strings.
 */
using System;

namespace Velvivex.Core.Models
{
	public class TrackingHistory
	{
		public string TechnicianID { get; set; }
		public string TechnicianName { get; set; }
		public string StatusText { get; set; }
		public DateTime? StartTime { get; set; }
		public string Longitude { get; set; }
		public string Latitude { get; set; }
	}
}

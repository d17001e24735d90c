/*
 * Describes a found technician: the servicing work's ID, number and start time, an optional
 * position and the current address as a string.
 */
using System;

namespace Velvivex.Core.Models
{
	public class SearchedTechnicianDetails
	{
		public string TechnicianID { get; set; }
		public string TechnicianFullName { get; set; }
		public string ServicingWorkNumber { get; set; }
		public string ServicingWorkID { get; set; }
		public DateTime? ServicingWorkStartDateTime { get; set; }
		public double? LocationLong { get; set; }
		public double? LocationLat { get; set; }
		public string CurrentAddress { get; set; }
	}
}

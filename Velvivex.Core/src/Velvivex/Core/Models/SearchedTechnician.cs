/*
 * Gives a technician's user ID, full name and position as non-nullable doubles.
 */
namespace Velvivex.Core.Models
{
	public class SearchedTechnician
	{
		public string UserID { get; set; }
		public string TechnicianFullName { get; set; }
		public double Longtitude { get; set; }
		public double Latitude { get; set; }
	}
}

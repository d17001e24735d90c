/*
 * Holds an allowance type's ID, name, number and optional creation time.
 */
using System;
namespace velvivex.core.Models
{
	public class AllowanceType
	{
		public string ObjectID { get; set; }
		public string ObjectName { get; set; }
		public string ObjectNumber { get; set; }
		public DateTime? CreatedDateTime { get; set; }
	}
}

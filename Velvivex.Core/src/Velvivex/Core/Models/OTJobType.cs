/*
 * Names an OT job type with its ID, number, version and a non-nullable creation time.
 */
using System;

namespace Velvivex.Core.Models
{
	public class OTJobType
	{
		public string ObjectName { get; set; }
		public string ObjectID { get; set; }
		public string ObjectNumber { get; set; }
		public int VersionNumber { get; set; }
		public DateTime CreatedDateTime { get; set; }
	}
}

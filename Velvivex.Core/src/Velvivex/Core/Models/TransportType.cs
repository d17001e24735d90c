/*
 * Holds a transport type's ID, name, number and optional creation time.
 */
using System;

namespace Velvivex.Core.Models
{
	public class TransportType
	{
		public string ObjectID { get; set; }
		public string ObjectName { get; set; }
		public string ObjectNumber { get; set; }
		public DateTime? CreatedDateTime { get; set; }
	}
}

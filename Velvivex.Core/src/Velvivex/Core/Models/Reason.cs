/*
 * Plain data holder with no logic; the non-nullable CreatedDateTime defaults to DateTime.MinValue
 * when never set.
 */
using System;

namespace Velvivex.Core.Models
{
	/// <summary>
	/// Overtime reason lookup entry.
	/// </summary>
	public class Reason
	{
		public string ObjectName { get; set; }
		public string ObjectID { get; set; }
		public string ObjectNumber { get; set; }
		public int VersionNumber { get; set; }
		public DateTime CreatedDateTime { get; set; }
	}
}

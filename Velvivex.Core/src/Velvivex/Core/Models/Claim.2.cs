/*
 * Holds a claim's ID, number, technician and dates; DateOfClaims is non-nullable here, unlike in
 * BriefClaim.
 */
using System;
using Newtonsoft.Json;

namespace velvivex.core.Models
{
	public class Claim
	{
		public string ObjectID { get; set; }
		public string ObjectNumber { get; set; }
		public DateTime DateOfClaims { get; set; }
		public Technician Technician { get; set; }
		public DateTime? CreatedDateTime { get; set; }
	}

}

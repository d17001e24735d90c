/*
 * Summarizes an OT request for display. It is built either through the empty constructor, for
 * deserialization, or by copying from a full OTRequest, which also turns a numeric OT type into a
 * short code.
 */
using System;
using Newtonsoft.Json;

namespace velvivex.core.Models
{
	public class BriefOTRequest
	{
		public OTJobType OTJobType { get; set; }
		public Technician Technician { get; set; }
		public string OTType { get; set; }
		public DateTime? StartDateTime { get; set; }
		public DateTime? EndDateTime { get; set; }
		public Reason ReasonForOT { get; set; }
		public string CurrentActivityName { get; set; }
		public string ObjectID { get; set; }
		public string ObjectNumber { get; set; }
		public int? VersionNumber { get; set; }
		public DateTime? CreatedDateTime { get; set; }
		public string IsChargeableToCustomer { get; set; }
		public string TaskCurrentComments { get; set; }
        public string Remarks { get; set; }
		public CurrentActivity CurrentActivity { get; set; }

		public BriefOTRequest() { }

		/// <summary>
		/// Copies each field from the request one by one, then rewrites OTType; a null request
		/// throws a NullReferenceException on the first access.
		/// </summary>
		public BriefOTRequest(OTRequest request)
		{
			Technician = request.Technician;
			StartDateTime = request.StartDateTime;
			EndDateTime = request.EndDateTime;
			ReasonForOT = request.ReasonForOT;
			CurrentActivityName = request.CurrentActivityName;
			ObjectID = request.ObjectID;
			ObjectNumber = request.ObjectNumber;
			VersionNumber = request.VersionNumber;
			CreatedDateTime = request.CreatedDateTime;
			OTType = request.OTType;
            OTJobType = request.OTJobType;
			IsChargeableToCustomer = request.IsChargeableToCustomer;
            Remarks = request.Remarks;
			CurrentActivity = request.CurrentActivity;

			int value;

			// Only an OTType that parses as an int is remapped. For example, "2" becomes "R". A
			// null or non-numeric value, or a number outside 0 to 3, keeps the copied OTType
			// unchanged.
			if (int.TryParse(request.OTType, out value))
			{
				switch (value)
				{
					case 0:
						OTType = "PH";
						break;
					case 1:
						OTType = "O";
						break;
					case 2:
						OTType = "R";
						break;
					case 3:
						OTType = "OT";
						break;
				}
			}
		}
	}
}

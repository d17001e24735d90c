/*
 * Builds a shorter view of an OTRequest for display. The copying constructor takes fields one by
 * one from the request and then rewrites OTType: when it holds an integer that matches a known
 * OT_TYPE member, it becomes a short code, and any other text is kept as copied. The parameterless
 * constructor leaves every field at its default.
 */
using System;

namespace Velvivex.Core.Models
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
        /// Throws NullReferenceException when request is null. TaskCurrentComments is not copied
        /// and stays null.
        /// </summary>
        public BriefOTRequest(OTRequest request)
        {
            this.Technician = request.Technician;
            this.StartDateTime = request.StartDateTime;
            this.EndDateTime = request.EndDateTime;
            this.ReasonForOT = request.ReasonForOT;
            this.CurrentActivityName = request.CurrentActivityName;
            this.ObjectID = request.ObjectID;
            this.ObjectNumber = request.ObjectNumber;
            this.VersionNumber = request.VersionNumber;
            this.CreatedDateTime = request.CreatedDateTime;
            this.OTType = request.OTType;
            this.OTJobType = request.OTJobType;
            this.IsChargeableToCustomer = request.IsChargeableToCustomer;
            this.Remarks = request.Remarks;
            this.CurrentActivity = request.CurrentActivity;
            // Text that is not an integer, such as a value already in short form like "PH", leaves
            // OTType exactly as it was copied.
            int value = 0;
            bool isInt = int.TryParse(request.OTType, out value);
            if (!isInt)
            {
                return;
            }

            // Each case compares with the enum member's numeric value; an integer that matches no
            // member keeps its digits as the OTType text.
            switch (value)
            {
                case (int)Velvivex.Core.Enums.OT_TYPE.Public:
                    OTType = "PH";
                    break;
                case (int)Velvivex.Core.Enums.OT_TYPE.Overtime:
                    OTType = "O";
                    break;
                case (int)Velvivex.Core.Enums.OT_TYPE.Rest:
                    OTType = "R";
                    break;
                case (int)Velvivex.Core.Enums.OT_TYPE.Normal:
                    OTType = "OT";
                    break;
            }
        }
    }
}

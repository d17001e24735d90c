/*
 * Summarises a claim for listing: its number, date, technician, workflow activity, daily claim
 * items, audit users and times, and whether it may be deleted.
 */
using System;
using System.Collections.Generic;

namespace Velvivex.Core.Models
{
    public class BriefClaim
    {
        public string ObjectID { get; set; }
        public string ObjectNumber { get; set; }
        /// <summary>
        /// Unlike Claim, the claim date here is nullable, so a missing date stays null instead of
        /// becoming DateTime.MinValue.
        /// </summary>
        public DateTime? DateOfClaims { get; set; }
        public Technician Technician { get; set; }
        public DateTime? CreatedDateTime { get; set; }
        public string CurrentActivityName { get; set; }
        public CurrentActivity CurrentActivity { get; set; }
        public List<ClaimItem> DailyClaimItems { get; set; }
        public bool? IsDeletable { get; set; }
        public string ModifiedUser { get; set; }
        public DateTime? ModifiedDateTime { get; set; }
        public string CreatedUser { get; set; }
        public string AssignedUsersString { get; set; }
    }
}

/*
 * Carries the fields shared by claim items, a numeric item type and two optional dates, each bound
 * by JsonProperty to its JSON key.
 */
using Newtonsoft.Json;
using System;

namespace Velvivex.Core.Models
{
    public class BaseClaimItem
    {
        [JsonProperty("ClaimItemType")]
        public int ClaimItemType { get; set; }

        [JsonProperty("DateOfClaim")]
        public DateTime? DateOfClaim { get; set; }

        [JsonProperty("StartDateTime")]
        public DateTime? StartDateTime { get; set; }
    }
}

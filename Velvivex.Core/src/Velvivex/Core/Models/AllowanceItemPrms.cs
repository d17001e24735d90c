/*
 * Holds an allowance type identifier and an optional start and end time, each mapped by
 * JsonProperty to a JSON key of the same name.
 */
using System;
using Newtonsoft.Json;

namespace Velvivex.Core.Models
{
    public class AllowanceItemPrms
    {
        [JsonProperty("AllowanceTypeID")]
        public string AllowanceTypeID { get; set; }
        [JsonProperty("StartDateTime")]
        public DateTime? StartDateTime { get; set; }
        [JsonProperty("EndDateTime")]
        public DateTime? EndDateTime { get; set; }
    }
}

/*
 * Maps one route from JSON by explicit keys and adds a display name that is also used by ToString.
 */
using System;

using Newtonsoft.Json;

namespace Velvivex.Core.Models
{
    /// <summary>
    /// Service route entry.
    /// </summary>
    public class Route
    {
        [JsonProperty("ObjectID")]
        public string ObjectID { get; set; }

        [JsonProperty("ObjectName")]
        public string ObjectName { get; set; }

        [JsonProperty("ObjectNumber")]
        public string ObjectNumber { get; set; }

        [JsonProperty("VersionNumber")]
        public int VersionNumber { get; set; }

        [JsonProperty("CreatedDateTime")]
        public DateTime? CreatedDateTime { get; set; }

        /// <summary>
        /// A null ObjectName gives "--"; an empty string passes through unchanged, since ?? tests
        /// only for null.
        /// </summary>
        public string HandledName => ObjectName ?? "--";

        /// <summary>
        /// Any string formatting of a Route gets the same fallback.
        /// </summary>
        public override string ToString() => HandledName;
    }
}

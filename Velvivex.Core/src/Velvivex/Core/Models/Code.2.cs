/*
 * A lookup code entry held in public fields.
 */
using Newtonsoft.Json;

namespace velvivex.core.Models
{
    public class Code
    {
        public string CodeTypeID;

        public string ParentID;

        public string ObjectName;

        public string ObjectID;

        public string CodeType;

        /// <summary>
        /// Named CodeName because a member cannot share its class's name; the attribute keeps the
        /// JSON key Code.
        /// </summary>
        [JsonProperty("Code")]
        public string CodeName;

        public int VersionNumber;

        public int IsDeleted;
    }
}

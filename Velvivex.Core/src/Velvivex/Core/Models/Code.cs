/*
 * Describes one coded lookup entry with its type, parent, name and identifier, as public fields.
 */
using Velvivex.Core.Enums;
using Newtonsoft.Json;

namespace Velvivex.Core.Models
{
    public class Code
    {
        public string CodeTypeID;
        public string ParentID;

        /// <summary>
        /// The JSON key Code maps here because a member cannot share the name of its enclosing
        /// class.
        /// </summary>
        [JsonProperty("Code")]
        public string CodeName;
        public string ObjectName;
        public string ObjectID;
        public string CodeType;
        public int VersionNumber;
        public int IsDeleted;
    }
}

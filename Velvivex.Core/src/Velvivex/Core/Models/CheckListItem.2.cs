/*
 * Data shape for one checklist step: its number, type, description, input limits, the response set
 * to choose from, the stored response and a default answer. Nested classes describe the stored
 * response with its selected options, and the default option. SelectedItemID, SelectedItemIDs and
 * Remarks are marked JsonIgnore, so Json.NET neither writes nor reads them; they hold in-app
 * selection state only.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

namespace velvivex.core.Models
{
    public class CheckListItem
    {
        public int? StepNumber { get; set; }
        public string ObjectID { get; set; }
        public int? CheckListType { get; set; }
        public string ChecklistResponseSetID { get; set; }
        public string Description { get; set; }
        public int? MaxCharacterLength { get; set; }
        /// <summary>
        /// HasSingleTextboxField and IsMandatoryField are nullable integers rather than booleans,
        /// so code reading them must treat null, 0 and other values as separate states.
        /// </summary>
        public int? HasSingleTextboxField { get; set; }
        public int? IsMandatoryField { get; set; }
        public ItemResponse Response { get; set; }
        public ChecklistResponseSet ChecklistResponseSet { get; set; }
        public DefaultData DefaultResponse { get; set; }

        [JsonIgnore]
        public string SelectedItemID { get; set; }
        [JsonIgnore]
        public List<string> SelectedItemIDs { get; set; }
        [JsonIgnore]
        public string Remarks { get; set; }

        public class ItemResponse
        {
            public string ObjectID { get; set; }
            public string Description { get; set; }
            public string Remarks { get; set; }
            public List<SelectedResponse> SelectedResponses { get; set; }

            public class SelectedResponse
            {
                public string ObjectID { get; set; }
                public string ObjectName { get; set; }
                public string DisplayOrder { get; set; }
                public string ObjectNumber { get; set; }
            }
        }

        public class DefaultData
        {
            public string ObjectID { get; set; }
            public string ObjectName { get; set; }
            public string DisplayOrder { get; set; }
            public string ObjectNumber { get; set; }
            public string ChecklistResponseSetID { get; set; }
        }
    }
}

/*
 * Models one checklist step: its question text and limits, the response set offered, the saved
 * response and a default choice. The nested classes describe the saved response with its selected
 * options, and the default option. The three selection and remark properties are marked
 * JsonIgnore, so Newtonsoft.Json neither writes nor reads them and they only hold local state.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Velvivex.Core.Models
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
        /// These flags are nullable integers, not booleans, so callers compare numbers and must
        /// handle null.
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

        #region Child Class
        public class ItemResponse
        {
            public string ObjectID { get; set; }
            public string Description { get; set; }
            public string Remarks { get; set; }
            public List<SelectedResponse> SelectedResponses { get; set; }

            /// <summary>
            /// One chosen option; DisplayOrder is text here, while ChecklistResponse.DisplayOrder
            /// is a nullable integer.
            /// </summary>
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
        #endregion
    }

}

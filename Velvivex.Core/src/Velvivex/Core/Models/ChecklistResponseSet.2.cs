/*
 * Groups checklist responses under a named set; each nested response has an optional display
 * order, an ID, a name and remarks.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace velvivex.core.Models
{
    public class ChecklistResponseSet
    {
        public string ObjectID { get; set; }

        public string ObjectName { get; set; }

        public List<ChecklistResponse> ChecklistResponses { get; set; }

        /// <summary>
        /// Nested, so code outside this class refers to it as
        /// ChecklistResponseSet.ChecklistResponse.
        /// </summary>
        public class ChecklistResponse
        {
            public int? DisplayOrder { get; set; }

            public string ObjectID { get; set; }

            public string ObjectName { get; set; }

            public string Remarks { get; set; }
        }
    }
}

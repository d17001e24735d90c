/*
 * Holds a named set of possible checklist answers; each nested ChecklistResponse has an optional
 * display order, an identifier, a name and remarks.
 */
using System.Collections.Generic;

namespace Velvivex.Core.Models
{
    public class ChecklistResponseSet
    {
        public string ObjectID { get; set; }
        public string ObjectName { get; set; }
        public List<ChecklistResponse> ChecklistResponses { get; set; }

        public class ChecklistResponse
        {
            public int? DisplayOrder { get; set; }
            public string ObjectID { get; set; }
            public string ObjectName { get; set; }
            public string Remarks { get; set; }
        }
    }
}

/*
 * Groups a named checklist, its type name and full path with its list of items.
 */
using System.Collections.Generic;

namespace Velvivex.Core.Models
{
    public class CheckList
    {
        public string ObjectName { get; set; }
        public string ObjectID { get; set; }
        public string ObjectTypeName { get; set; }
        public string FullPath { get; set; }
        public List<CheckListItem> CheckListItems { get; set; }
    }
}

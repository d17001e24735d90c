/*
 * Data holder for a checklist attached to a named object, identified by ID, type name and full
 * path. Its items are in CheckListItems, which stays null until assigned.
 */
using System.Collections.Generic;

namespace velvivex.core.Models
{
    public class CheckList
    {
        public string ObjectName { get; set; }
        public string ObjectID { get; set; }
        public string ObjectTypeName { get; set; }
        public string FullPath { get; set; }
        public List<CheckListItem> CheckListItems { get; set; }

        public CheckList() { }
    }
}

/*
 * Describes one equipment node in a hierarchy with its location and ERP details, and derives
 * display text that puts "--" in place of missing values.
 */
namespace Velvivex.Core.Models
{
    public class Equipment
    {
        /// <summary>
        /// Returns HandledName, so anything that shows the object through ToString gets its name or
        /// "--" instead of null.
        /// </summary>
        public override string ToString()
        {
            return this.HandledName;
        }

        public string ObjectName { get; set; }
        public string ParentID { get; set; }
        public string ObjectID { get; set; }
        public int? IsPhysicalEquipment { get; set; }
        public string LocationID { get; set; }
        public string EquipmentTypeID { get; set; }
        public string LocationPath { get; set; }
        public string HierarchyPath { get; set; }
        public bool? Selectable { get; set; }
        public bool? HasChild { get; set; }
        public int? ChildCount { get; set; }
        public string FullPath { get; set; }
        public AppLocation Location { get; set; }
        public string ERPSiteBlockUnit { get; set; }
        public string ERPOrganization { get; set; }
        public string ERPStatus { get; set; }
        public string LocationAddress { get; set; }
        public string ERPBuildingName { get; set; }

        #region Handled
        public string HandledName => ObjectName ?? "--";
        public string HandledSiteBlockUnit => ERPSiteBlockUnit ?? "--";
        /// <summary>
        /// Example: ERPSiteBlockUnit "B2" with a null ObjectName gives "B2 (--)"; with both null
        /// the text is "-- (--)".
        /// </summary>
        public string DropdownText => $"{HandledSiteBlockUnit} ({HandledName})";
        #endregion
    }
}

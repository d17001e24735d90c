/*
 * Data shapes for equipment, its location, and the criteria used to filter jobs. Equipment and
 * AppLocation each describe a node in a tree through ParentID, HierarchyPath, HasChild, ChildCount
 * and Selectable. Those tree fields are nullable, so a reply may leave them out. Equipment adds
 * display helpers that replace a missing name or site/block/unit with "--".
 */
using System;

namespace velvivex.core.Models
{
    public class Equipment
    {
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

        /// <summary>
        /// HandledName and HandledSiteBlockUnit fall back to "--" only when the value is null; an
        /// empty string passes through unchanged.
        /// </summary>
        public string HandledName => ObjectName ?? "--";
        public string HandledSiteBlockUnit => ERPSiteBlockUnit ?? "--";


        /// <summary>
        /// ToString returns HandledName, so a list bound to Equipment objects shows the name or
        /// "--".
        /// </summary>
        public override string ToString()
        {
            return HandledName;
        }

        /// <summary>
        /// For example, ERPSiteBlockUnit "B1" and ObjectName "Pump 3" give "B1 (Pump 3)". With both
        /// null, the text is "-- (--)".
        /// </summary>
        public string DropdownText => $"{HandledSiteBlockUnit} ({HandledName})";
    }

    public class AppLocation
    {
        public string ObjectName { get; set; }
        public string ParentID { get; set; }
        public string ObjectID { get; set; }
        public string HierarchyPath { get; set; }
        public bool? Selectable { get; set; }
        public bool? HasChild { get; set; }
        public int? ChildCount { get; set; }
        public string FullPath { get; set; }
        public string LocationDescription { get; set; }
        public bool? IsPhysicalLocation { get; set; }
        public string LocationTypeID { get; set; }
        public DateTime? EffectiveStartDate { get; set; }
        public DateTime? EffectiveEndDate { get; set; }
    }

    /// <summary>
    /// Job search criteria: an ID string for each lookup type, plus From/To pairs that bound the
    /// actual and scheduled start and end times. Every bound is nullable.
    /// </summary>
    public class JobFilter
    {
        public string Status { get; set; }
        public string RouteID { get; set; }
        public string EquipmentID { get; set; }
        public string LocationID { get; set; }
        public string TypeOfWorkID { get; set; }
        public string TypeOfServiceID { get; set; }
        public string TypeOfProblemID { get; set; }
        public string CauseOfProblemID { get; set; }
        public string ResolutionID { get; set; }
        public string Description { get; set; }
        public DateTime? ActualStartDateTimeFrom { get; set; }
        public DateTime? ActualStartDateTimeTo { get; set; }
        public DateTime? ActualEndDateTimeFrom { get; set; }
        public DateTime? ActualEndDateTimeTo { get; set; }
        public DateTime? ScheduleStartDateTimeFrom { get; set; }
        public DateTime? ScheduleStartDateTimeTo { get; set; }
        public DateTime? ScheduleEndDateTimeFrom { get; set; }
        public DateTime? ScheduleEndDateTimeTo { get; set; }
    }
}

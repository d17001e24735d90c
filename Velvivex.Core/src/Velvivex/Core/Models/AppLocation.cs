/*
 * Describes one location node in a hierarchy, linked to its parent through ParentID and placed by
 * HierarchyPath and FullPath, with optional flags, a child count and effective dates.
 */
using System;

namespace Velvivex.Core.Models
{
    public class AppLocation
    {
        public string ObjectName { get; set; }
        public string ParentID { get; set; }
        public string ObjectID { get; set; }
        public string HierarchyPath { get; set; }
        /// <summary>
        /// These flags and the count are nullable, so they stay null when the source leaves them
        /// out, and callers must treat null apart from false or zero.
        /// </summary>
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
}

/*
 * Data holder for one comment: its author, text, identifiers, version number and an optional
 * creation time. IsDeleted is an integer flag rather than a bool.
 */
using System;

namespace velvivex.core.Models
{
    public class Comment
    {
        public string CreatedUser { get; set; }
        public string Message { get; set; }
        public int IsDeleted { get; set; }
        public string ObjectID { get; set; }
        public string ObjectNumber { get; set; }
        public int VersionNumber { get; set; }
        public DateTime? CreatedDateTime { get; set; }
    }
}

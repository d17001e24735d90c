/*
 * Holds one comment's author, text, identifiers and creation time; IsDeleted and VersionNumber are
 * plain integers that default to 0 when absent.
 */
using System;

namespace Velvivex.Core.Models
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

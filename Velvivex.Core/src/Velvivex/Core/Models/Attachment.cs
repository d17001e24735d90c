/*
 * Describes a stored file with its name, description, type, download link and attachment type, and
 * inherits Status and Message from BaseResponse so one object can carry both.
 */
using System;

namespace Velvivex.Core.Models
{
    public class Attachment : BaseResponse
    {
        public string ObjectID { get; set; }
        public string Filename { get; set; }
        public string FileDescription { get; set; }
        /// <summary>
        /// FileSize is text, not a number, so any arithmetic on it needs a parse first.
        /// </summary>
        public string FileSize { get; set; }
        public string ContentType { get; set; }
        public string ObjectTypeName { get; set; }
        public string DownloadURL { get; set; }
        public DateTime? CreatedDateTime { get; set; }
        public AttachmentType AttachmentType { get; set; }
    }
}

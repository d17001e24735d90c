/*
 * Describes an uploaded file by name, description, size, content type, download URL and attachment
 * type, and adds these to the Status and Message from BaseResponse.
 */
using System;

namespace velvivex.core.Models
{
	public class Attachment : BaseResponse
	{
		public string ObjectID { get; set; }
		public string Filename { get; set; }
		public string FileDescription { get; set; }
		public string FileSize { get; set; }
		public string ContentType { get; set; }
		public string ObjectTypeName { get; set; }
		public string DownloadURL { get; set; }
		public DateTime? CreatedDateTime { get; set; }
		public AttachmentType AttachmentType { get; set; }
	}
}

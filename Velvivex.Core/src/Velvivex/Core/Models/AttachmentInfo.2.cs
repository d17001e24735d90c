/*
 * Holds a file's raw bytes together with its content type and name.
 */
namespace velvivex.core.Models
{
	public class AttachmentInfo
	{
		public byte[] File { get; set; }

		public string ContentType { get; set; }

		public string FileName { get; set; }
	}
}

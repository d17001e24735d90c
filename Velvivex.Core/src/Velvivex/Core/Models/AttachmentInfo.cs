/*
 * Bundles a file's raw bytes with its content type and file name.
 */
namespace Velvivex.Core.Models
{
    public class AttachmentInfo
    {
        public byte[] File { get; set; }
        public string ContentType { get; set; }
        public string FileName { get; set; }
    }
}

/*
 * Carries one additional signature: its name, base64 image text, optional image size and
 * identifier.
 */
namespace Velvivex.Core.Models
{
    public class AdditionalSignature
    {
        public string ObjectName { get; set; }
        public string ImageBytesInBase64 { get; set; }
        public int? ImageSize { get; set; }
        public string AdditionalSignatureID { get; set; }
    }
}

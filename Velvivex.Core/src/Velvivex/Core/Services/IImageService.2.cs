/*
 * Photo input: picking from the library returns AttachmentInfo, taking a picture returns raw
 * bytes, and size defaults to 0 in both.
 */
using velvivex.core.Models;
using System.Threading.Tasks;

namespace velvivex.core.Services
{
    public interface IImageService
    {
        Task<AttachmentInfo> SelectPhotoFromLibrary(int size = 0);

        Task<byte[]> TakePicture(int size = 0);
    }
}

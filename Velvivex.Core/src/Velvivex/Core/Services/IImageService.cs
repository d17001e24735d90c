/*
 * Declares image input: a library pick returns attachment metadata, while a camera capture returns
 * raw bytes.
 */
using Velvivex.Core.Models;
using System.Threading.Tasks;

namespace Velvivex.Core.Services
{
    public interface IImageService
    {
        Task<AttachmentInfo> SelectPhotoFromLibrary(int size = 0);
        Task<byte[]> TakePicture(int size = 0);
    }
}

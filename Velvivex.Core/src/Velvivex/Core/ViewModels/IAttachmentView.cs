/*
 * Attachment screen hooks: an upload popup pair, saving bytes under a name with a bool result, and
 * a gallery refresh taking a URL and content type.
 */
namespace Velvivex.Core.ViewModels
{
    public interface IAttachmentView
    {
        void ShowUploadPopup();
        void HideUploadPopup();
        bool SaveFile(byte[] file, string name);
        void RefreshGalleryAndroid(string url, string contentType);
    }
}

/*
 * Attachment screen hooks into its view: show or hide the upload popup, save bytes under a file
 * name, and refresh the Android gallery.
 */
using velvivex.core.Models;
using velvivex.core.Services;
using velvivex.core.Messengers;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using System.Net.Http;
using velvivex.core.Helpers;

namespace velvivex.core.ViewModels
{
    public interface IAttachmentView
    {
        void ShowUploadPopup();
        void HideUploadPopup();
        bool SaveFile(byte[] file, string name);
        void RefreshGalleryAndroid(string url, string contentType);
    }
}

using System;

namespace Velvivex.Core.ViewModels
{
    /// <summary>
    /// Claim creation screen contract: a date picker, the upload, save and gallery members also
    /// declared by IAttachmentView, and tab navigation.
    /// </summary>
    public interface ICreateClaimView
    {
        void ShowDatePicker(DateTime? datetime, Action<DateTime> action);
        void ShowUploadPopup();
        void HideUploadPopup();
        bool SaveFile(byte[] file, string name);
        /// <summary>
        /// Takes ClaimTab, not TabType, so only Details, Attachments and Comments are reachable.
        /// </summary>
        void GoToTab(ClaimTab tab);
        void RefreshGalleryAndroid(string url, string contentType);
    }
}

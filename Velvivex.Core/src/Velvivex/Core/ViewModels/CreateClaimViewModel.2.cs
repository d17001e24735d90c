/*
 * Declares what the claim screen needs from its platform view: date picking, an upload popup,
 * saving files, switching tabs and an Android gallery refresh, plus the claim modes and tab names.
 */
using velvivex.core.Models;
using MvvmCross.Platform;
using MvvmCross.Platform.Platform;
using MvvmCross.Plugins.Messenger;
using velvivex.core.Services;
using velvivex.core.Navigation;
using System;
using System.Net.Http;
using velvivex.core.Helpers;
using MvvmCross.Core.ViewModels;
using velvivex.core.Enums;
using Debugger = System.Diagnostics.Debug;
using velvivex.core.Messengers;

namespace velvivex.core.ViewModels
{
    public interface ICreateClaimView
    {
        void ShowDatePicker(DateTime? datetime, Action<DateTime> action);
        
        void ShowUploadPopup();
        
        void HideUploadPopup();
        
        /// <summary>
        /// Reports its outcome as a bool.
        /// </summary>
        bool SaveFile(byte[] file, string name);
        
        void GoToTab(ClaimTab tab);
        
        void RefreshGalleryAndroid(string url, string contentType);
    }
     
    public enum ClaimMode
    {
        Add,
        View,
        Edit
    }

    public enum ClaimTab
    {
        Details,
        Attachments,
        Comments
    }
}

/*
 * Represents one attachment row, owned by either an AttachmentViewModel or a CreateClaimViewModel
 * depending on which constructor ran. Assigning Attachment turns the model into four display
 * strings, using "--" for missing values. The download command saves the file from DownloadURL
 * into the platform download path and opens it. It then asks the owning screen's View to refresh
 * the Android gallery. The delete command asks for confirmation, calls the API and removes this
 * row from the owner's Attachments list, updating its total. Each owner-specific step branches on
 * ParentVm being non-null, and otherwise uses ClaimParentVm.
 */
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using Velvivex.Core.Models;
using Velvivex.Core.Exceptions;
using Velvivex.Core.Services;
using MvvmCross;
using Velvivex.Core.Helpers;
using MvvmCross.Commands;
using Flurl.Http;

namespace Velvivex.Core.ViewModels.Items
{
    public class AttachmentItemViewModel : BaseItemViewModel
    {
        /// <summary>
        /// Only ParentVm is set here, and ClaimParentVm stays null. Later branches rely on this to
        /// choose the owner.
        /// </summary>
        public AttachmentItemViewModel(AttachmentViewModel parent, Attachment item)
        {
            ParentVm = parent;
            Attachment = item;
        }

        /// <summary>
        /// Only ClaimParentVm is set here, and ParentVm stays null.
        /// </summary>
        public AttachmentItemViewModel(CreateClaimViewModel parent, Attachment item)
        {
            ClaimParentVm = parent;
            Attachment = item;
        }

        public AttachmentViewModel ParentVm { get; set; }
        public CreateClaimViewModel ClaimParentVm { get; set; }

        Attachment mAttachment;
        public Attachment Attachment
        {
            get { return mAttachment; }
            set
            {
                mAttachment = value;
                if (value != null)
                {
                    // The size is converted by string concatenation with no unit, so 2048 becomes
                    // "2048".
                    FileSize = "" + value.FileSize;
                    FileName = value.Filename ?? "--";
                    Description = value.FileDescription ?? "--";
                    
                    // A missing type object, or one with a null ObjectName, shows "--".
                    if (value.AttachmentType != null)
                        AttachmentType = value.AttachmentType.ObjectName ?? "--";
                    else
                        AttachmentType = "--";
                }
                else
                {
                    // A null attachment shows "--" in all four fields.
                    FileName = "--";
                    FileSize = "--";
                    Description = "--";
                    AttachmentType = "--";
                }

                RaisePropertyChanged(() => Attachment);
            }
        }

        string mDescription;
        public string Description
        {
            get { return mDescription; }
            set
            {
                mDescription = value;
                RaisePropertyChanged(() => Description);
            }
        }

        string mFileName;
        public string FileName
        {
            get { return mFileName; }
            set
            {
                mFileName = value;
                RaisePropertyChanged(() => FileName);
            }
        }

        string mFileSize;
        public string FileSize
        {
            get { return mFileSize; }
            set
            {
                mFileSize = value;
                RaisePropertyChanged(() => FileSize);
            }
        }

        string mAttachmentType;
        public string AttachmentType
        {
            get { return mAttachmentType; }
            set
            {
                mAttachmentType = value;
                RaisePropertyChanged(() => AttachmentType);
            }
        }

        MvxCommand mDownloadClickCommand;
        public MvxCommand DownloadClickCommand
        {
            get
            {
                mDownloadClickCommand = mDownloadClickCommand ?? new MvxCommand(DownloadClickAsync);
                return mDownloadClickCommand;
            }
        }

        private async void DownloadClickAsync()
        {
            // An attachment without a download URL is ignored silently, with no toast and no
            // progress display.
            if (string.IsNullOrEmpty(Attachment.DownloadURL)) return;
            if (!NetworkConnectivity.HasInternetAccess)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }
            Mvx.IoCProvider.Resolve<IPlatformService>().ShowNetworkIndicator();
            Mvx.IoCProvider.Resolve<IProgressService>().ShowProgress();
            try
            {
                string path = Mvx.IoCProvider.Resolve<IPlatformService>().GetDownloadPath();
                // Flurl downloads the URL into the folder at path and returns the local file path.
                // An empty result is treated as a failed download.
                var file = await Attachment.DownloadURL.DownloadFileAsync(path);
                if (!string.IsNullOrEmpty(file))
                {
                    Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Download successfully", 1500);
                    Mvx.IoCProvider.Resolve<IPlatformService>().ShowPicture(file, string.IsNullOrEmpty(Attachment.ContentType) ? "image/*" : Attachment.ContentType);
                    if(ParentVm != null)
                        ParentVm.View.RefreshGalleryAndroid(file, Attachment.ContentType);
                    else
                        ClaimParentVm.View.RefreshGalleryAndroid(file, Attachment.ContentType);
                }
                else
                    Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Download failed", 1500);
            }
            catch (SessionExpiredException)
            {
                // Session expiry is handed to whichever owner this row belongs to.
                if(ParentVm != null)
                    ParentVm.HandleSessionExpiredAsync();
                else
                    ClaimParentVm.HandleSessionExpiredAsync();
            }
            catch (Exception)
            {
                // Any other failure ends in the same generic toast. The SessionExpiredException
                // catch comes first, so expiry never reaches here.
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast(string.Format("Sorry, we couln't download the file"), 1500);
            }
            // Both catch blocks swallow their exceptions, so the indicators are hidden on every
            // download outcome.
            Mvx.IoCProvider.Resolve<IPlatformService>().HideNetworkIndicator();
            Mvx.IoCProvider.Resolve<IProgressService>().HideProgress();
        }

        MvxCommand mDeleteClickCommand;
        public MvxCommand DeleteClickCommand
        {
            get
            {
                mDeleteClickCommand = mDeleteClickCommand ?? new MvxCommand(DeleteClick);
                return mDeleteClickCommand;
            }
        }

        private void DeleteClick()
        {
            // Only the AttachmentViewModel owner is checked for IsEditable. Rows owned by a claim
            // go straight to confirmation.
            if(ParentVm != null && !ParentVm.IsEditable)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("You can't delete the attachment in this job state", 1500);
                return;
            }

            // Choosing "No" does nothing. The connectivity check and the API call run only after
            // "Yes" is chosen.
            Mvx.IoCProvider.Resolve<IMessageboxService>().ShowOptions("Delete Attachment", "Are you sure you want to delete this attachment?", "No", () => { }, "Yes", async () =>
            {
                if (!NetworkConnectivity.HasInternetAccess)
                {
                    Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                    return;
                }
                Mvx.IoCProvider.Resolve<IPlatformService>().ShowNetworkIndicator();
                Mvx.IoCProvider.Resolve<IProgressService>().ShowProgress();

                try
                {
                    var res = await Mvx.IoCProvider.Resolve<IApiService>().DeleteAttachment(Attachment.ObjectID);
                    // A null response removes nothing and shows no toast.
                    if (res != null)
                    {
                        if (ParentVm != null)
                        {
                            ParentVm.Attachments.Remove(this);
                            // The total is recounted after the removal and stored as text, so 3
                            // rows become "2".
                            ParentVm.ItemsTotal = "" + ParentVm.Attachments.Count;
                        }
                        else
                        {
                            ClaimParentVm.Attachments.Remove(this);
                            ClaimParentVm.ItemsTotal = "" + ClaimParentVm.Attachments.Count;
                        }
                        
                        Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Deleted!", 1500);
                    }
                }
                catch (SessionExpiredException)
                {
                    if(ParentVm != null)
                        ParentVm.HandleSessionExpiredAsync();
                    else
                        ClaimParentVm.HandleSessionExpiredAsync();
                }
                finally
                {
                    // Runs after success, a null response, session expiry or any other exception
                    // once the request has started.
                    Mvx.IoCProvider.Resolve<IPlatformService>().HideNetworkIndicator();
                    Mvx.IoCProvider.Resolve<IProgressService>().HideProgress();
                }
            }, true);
        }
    }
}

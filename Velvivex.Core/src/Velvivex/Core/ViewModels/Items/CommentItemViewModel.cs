/*
 * Shows one comment as a title, message and time string and lets the user delete it. The Comment
 * setter derives the three strings, falling back to "--" for missing parts. Delete runs through a
 * confirmation dialog whose Yes handler checks connectivity, shows progress, asks the API service
 * to delete by the comment's ObjectID, and on a non-null result removes this row from the Comments
 * list of whichever parent built it. A session expiry is handed to that same parent.
 */
using Velvivex.Core.Exceptions;
using Velvivex.Core.Helpers;
using Velvivex.Core.Models;
using Velvivex.Core.Services;
using MvvmCross.ViewModels;
using MvvmCross;
using MvvmCross.Commands;
using System;
using System.Collections.Generic;

namespace Velvivex.Core.ViewModels.Items
{
    /// <summary>
    /// List row for one comment. Exactly one of ParentVm or ClaimParentVm is set, depending on
    /// which constructor built it, and the delete path picks whichever one is non-null.
    /// </summary>
    public class CommentItemViewModel : BaseItemViewModel
    {
        #region Backing Fields
        private Comment mComment;
        private string mTitle;
        private string mMessage;
        private string mTimeComment;
        #endregion

        #region Constructors
        /// <summary>
        /// The parent is stored before Comment is set; the Comment setter does not read it, so the
        /// order does not affect the strings.
        /// </summary>
        public CommentItemViewModel(CommentViewModel viewModel, Comment comment)
        {
            ParentVm = viewModel;
            Comment = comment;
        }

        /// <summary>
        /// Leaves ParentVm null, which is what makes DeleteClick skip the editable check and send
        /// removal and session expiry to ClaimParentVm.
        /// </summary>
        public CommentItemViewModel(CreateClaimViewModel viewModel, Comment comment)
        {
            ClaimParentVm = viewModel;
            Comment = comment;
        }
        #endregion

        #region Properties

        public CommentViewModel ParentVm { get; set; }
        public CreateClaimViewModel ClaimParentVm { get; set; }
        public Comment Comment
        {
            get
            {
                return mComment;
            }
            set
            {
                mComment = value;
                if (value != null)
                {
                    // For example, a null CreatedUser gives the title "-- said:".
                    Title = string.Format("{0} said:", value.CreatedUser ?? "--");
                    // Only null is replaced, so an empty message stays empty.
                    Message = value.Message ?? "--";
                    // A comment with no creation time shows "--" instead of being formatted.
                    TimeComment = value.CreatedDateTime == null ? "--" : DateHelper.ToDateTimeString(value.CreatedDateTime);
                }
                else
                {
                    Title = "--";
                    Message = "--";
                    TimeComment = "--";
                }
                RaisePropertyChanged(() => Comment);
            }
        }

        public string Title
        {
            get
            {
                return mTitle;
            }
            set
            {
                mTitle = value;
                RaisePropertyChanged(() => Title);
            }
        }

        public string Message
        {
            get
            {
                return mMessage;
            }
            set
            {
                mMessage = value;
                RaisePropertyChanged(() => Message);
            }
        }

        public string TimeComment
        {
            get
            {
                return mTimeComment;
            }
            set
            {
                mTimeComment = value;
                RaisePropertyChanged(() => TimeComment);
            }
        }
        #endregion

        #region Commands
        #region DeleteClickCommand
        private MvxCommand mDeleteClickCommand;

        /// <summary>
        /// Built on first read and then reused, so every binding shares one command instance.
        /// </summary>
        public MvxCommand DeleteClickCommand => mDeleteClickCommand ?? (mDeleteClickCommand = new MvxCommand(DeleteClick));

        private void DeleteClick()
        {
            // The editable check only applies to job comments; comments under a claim can always
            // be deleted.
            if (ParentVm != null && !ParentVm.IsEditable)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("You can't delete the comment in this job state", 1500);
                return;
            }
            Mvx.IoCProvider.Resolve<IMessageboxService>().ShowOptions("Delete Comment", "Are you sure you want to delete this comment?", "No",
                   delegate
                   {
                       return;
                   }, "Yes", async delegate
                   {
                       // Connectivity is checked after the user confirms, so going offline while
                       // the dialog is open still stops the call.
                       if (!NetworkConnectivity.HasInternetAccess)
                       {
                           Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                           return;
                       }

                       // The finally block hides the indicator and progress on every path,
                       // including session expiry.
                       Mvx.IoCProvider.Resolve<IPlatformService>().ShowNetworkIndicator();
                       Mvx.IoCProvider.Resolve<IProgressService>().ShowProgress();
                       try
                       {
                           // Comment must not be null by now, because its ObjectID is read
                           // directly; a row built with a null comment would throw here.
                           var result = await Mvx.IoCProvider.Resolve<IApiService>().DeleteComment(Comment.ObjectID);
                           // A null result is treated as failure: the row stays and nothing is
                           // shown.
                           if (result != null)
                           {
                               // ParentVm is tried first; it is null for rows built with the claim
                               // constructor, so those fall through to ClaimParentVm.
                               if (ParentVm != null)
                               {
                                   ParentVm.Comments.Remove(this);
                               }
                               else
                               {
                                   ClaimParentVm.Comments.Remove(this);
                               }
                               Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Deleted!", 1500);
                           }
                       }
                       catch (SessionExpiredException)
                       {
                           // Only session expiry is caught; any other exception still passes
                           // through the finally block before leaving the handler.
                           if (ParentVm != null)
                           {
                               // The return still runs the finally block, so progress is hidden
                               // after the parent's session handler is called.
                               ParentVm.HandleSessionExpiredAsync();
                               return;
                           }
                           ClaimParentVm.HandleSessionExpiredAsync();
                           return;
                       }
                       finally
                       {
                           // These hide calls pair with the two show calls before the try; the
                           // connectivity return above happens before either show call, so it
                           // needs no hide.
                           Mvx.IoCProvider.Resolve<IPlatformService>().HideNetworkIndicator();
                           Mvx.IoCProvider.Resolve<IProgressService>().HideProgress();
                       }

                   }, cancellable: true);
        }
        #endregion
        #endregion
    }
}

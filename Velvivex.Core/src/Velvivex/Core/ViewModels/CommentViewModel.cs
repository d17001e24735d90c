/*
 * Manages the comment thread of a job owned by a parent CreateJobViewModel. ParentVm must be
 * assigned before InitData, GetDataAsync or the send command runs. GetDataAsync copies the job
 * number, sets editability from the job's current activity code, clears the parent's HasSave flag,
 * then reloads the comments from the API. Sending posts the typed text, then adds the returned
 * comment to the top of the list and clears the input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Velvivex.Core.Exceptions;
using Velvivex.Core.Helpers;
using Velvivex.Core.Models;
using Velvivex.Core.Services;
using Velvivex.Core.ViewModels.Items;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using MvvmCross.Navigation;

namespace Velvivex.Core.ViewModels
{
    public class CommentViewModel : BaseSubViewModel
    {
        #region Members
        /// <summary>
        /// Every method reads this without a null check, so it must be set before any of them runs.
        /// </summary>
        CreateJobViewModel mParentVm;

        bool mIsEditable;
        string mWorkNumber;
        /// <summary>
        /// Starts empty, so sending is rejected with a toast until text is entered.
        /// </summary>
        string mComment = string.Empty;

        MvxObservableCollection<CommentItemViewModel> mComments = new MvxObservableCollection<CommentItemViewModel>();

        MvxCommand mSendClickCommand;
        #endregion

		#region Constructors
		public CommentViewModel(IMvxNavigationService navigationService, IMessageboxService messageboxService, IPlatformService platformService
			, IProgressService progressService, IApiService apiService, ICacheService cacheService)
			: base(navigationService, messageboxService, platformService, progressService, apiService, cacheService)
		{
        }
        #endregion

        #region Properties
        public CreateJobViewModel ParentVm
        {
            get { return mParentVm; }
            set
            {
                mParentVm = value;
                RaisePropertyChanged(() => ParentVm);
            }
        }

        public bool IsEditable
        {
            get { return mIsEditable; }
            set
            {
                mIsEditable = value;
                RaisePropertyChanged(() => IsEditable);
            }
        }

        public string WorkNumber
        {
            get { return mWorkNumber; }
            set
            {
                mWorkNumber = value;
                RaisePropertyChanged(() => WorkNumber);
            }
        }

        public MvxObservableCollection<CommentItemViewModel> Comments
        {
            get { return mComments; }
            set
            {
                mComments = value;
                RaisePropertyChanged(() => Comments);
            }
        }

        public string Comment
        {
            get { return mComment; }
            set
            {
                mComment = value;
                RaisePropertyChanged(() => Comment);
            }
        }
        #endregion

        #region Methods Override
        public override async Task Initialize()
        {
            await base.Initialize();
        }
        #endregion

        #region Methods Commands
        public MvxCommand SendClickCommand
        {
            get
            {
                return mSendClickCommand ?? (mSendClickCommand = new MvxCommand(SendClickAsync));
            }
        }
        private async void SendClickAsync()
        {
            // Nothing is sent while the parent has no job, because the API call needs the job's
            // ObjectID.
            if (ParentVm.Job == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(Comment))
            {
                mMessageboxService.ShowToast("Please leave your comment first");
                return;
            }

            if (!NetworkConnectivity.HasInternetAccess)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.");
                return;
            }

            mPlatformService.ShowNetworkIndicator();
            mProgressService.ShowProgress();

            try
            {
                // The same type string is passed to GetComments in GetDataAsync, so a posted
                // comment belongs to the list that method reloads.
                var cmmt = await mApiService.SendComment(ParentVm.Job.ObjectID, Comment, "OWork");
                if (cmmt != null)
                {
                    // The input is cleared and the comment inserted at index 0 only when the API
                    // returns a comment. On a null reply the text stays for another attempt.
                    Comment = string.Empty;

                    Comments.Insert(0, new CommentItemViewModel(this, cmmt));
                }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }
            mPlatformService.HideNetworkIndicator();
            mProgressService.HideProgress();
        }
        #endregion

        #region Methods
        /// <summary>
        /// A new parent shows a "--" placeholder. For an existing job, WorkNumber is filled in
        /// later by GetDataAsync.
        /// </summary>
        public void InitData()
        {
            if (ParentVm.IsNew)
            {
                WorkNumber = "--";
            }
        }

        public async Task GetDataAsync(bool hasProgress = true)
        {
            if (ParentVm.Job == null)
            {
                return;
            }

            var claim = ParentVm.Job;

            // The number and editability are set before the connectivity check, so they update
            // even when the comments cannot be loaded.
            WorkNumber = claim.ObjectNumber;

            // When CurrentActivity is null, IsEditable keeps its previous value. Otherwise a code
            // such as "Draft" makes it true, and any code not listed makes it false.
            if (claim.CurrentActivity != null)
            {
                switch (claim.CurrentActivity.CurrentActivityCode)
                {
                    case "Queried":
                    case "Query":
                    case "Draft":
                    case "PendingAssignment":
                    case "PendingExecution":
                    case "PendingClosure":
                        IsEditable = true;
                        break;
                    default:
                        IsEditable = false;
                        break;
                }
            }

            // Cleared on every call with a job, including calls where the load later fails or is
            // skipped offline.
            ParentVm.HasSave = false;

            if (!NetworkConnectivity.HasInternetAccess)
            {
                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.");
                return;
            }

            if (hasProgress)
            {
                mPlatformService.ShowNetworkIndicator();
                mProgressService.ShowProgress();
            }

            try
            {
                // Clear items first
                Comments.Clear();

                var reponse = await mApiService.GetComments(ParentVm.Job.ObjectID, "OWork");

                if (reponse != null && reponse.List != null)
                {
                    // All returned comments are added in one call, in server order. A null
                    // response leaves the list empty, because it was cleared first.
                    Comments.AddRange(reponse.List.Select(item =>
                    {
                        return new CommentItemViewModel(this, item);
                    }));
                }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }
            // The indicators are shown and hidden only as a pair, both controlled by the same
            // hasProgress flag.
            if (hasProgress)
            {
                mPlatformService.HideNetworkIndicator();
                mProgressService.HideProgress();
            }
        }
        #endregion
    }
}

/*
 * Backs the comment list of the job open in a parent CreateJobViewModel. The list is loaded from
 * the API, and new comments are posted to it. GetDataAsync reads ParentVm.Job, sets WorkNumber and
 * IsEditable from the job's current activity code, clears the parent's HasSave flag and refills
 * Comments. SendClickAsync posts the typed Comment and puts the returned item at the top. Both use
 * the same connectivity check, network indicator, progress and session-expiry handling, and both
 * do nothing while the parent has no Job.
 */
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using velvivex.core.Services;
using velvivex.core.ViewModels.Items;
using Plugin.Connectivity;
using velvivex.core.Exceptions;

namespace velvivex.core.ViewModels
{
    /// <summary>
    /// ParentVm must be set before InitData, GetDataAsync or the send command run, since each reads
    /// it without checking for null.
    /// </summary>
    public class CommentViewModel : BaseSubViewModel
    {
        #region private fields

        private CreateJobViewModel mParentVm;
        private bool mIsEditable;
        private string mWorkNumber;
        private MvxCommand mSendClickCommand;
        /// <summary>
        /// Starts as an empty collection so bindings have a list before the first load; items
        /// created by the send command go in at index 0.
        /// </summary>
        private MvxObservableCollection<CommentItemViewModel> mComments = new MvxObservableCollection<CommentItemViewModel>();
        /// <summary>
        /// Starts empty so the send command refuses to post until the user types something.
        /// </summary>
        private string mComment = string.Empty;

        #endregion

        #region constructors

        public CommentViewModel(
            IMvxNavigationService navigationService,
            IMessageboxService messageboxService,
            IPlatformService platformService,
            IProgressService progressService,
            IApiService apiService,
            ICacheService cacheService
        ) : base(navigationService, messageboxService, platformService, progressService, apiService, cacheService)
        {
        }

        #endregion

        #region public properties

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
        
        #region override functions

        public override async Task Initialize()
        {
            await base.Initialize();
        }

        #endregion

        #region public commands

        public MvxCommand SendClickCommand
        {
            get
            {
                // Created on first access and reused, so every binding shares one command
                // instance.
                return mSendClickCommand ?? (mSendClickCommand = new MvxCommand(SendClickAsync));
            }
        }

        /// <summary>
        /// Checks run in order: the job must exist, the text must be non-empty, and the device must
        /// be online. Only then is progress shown and the comment posted.
        /// </summary>
        async void SendClickAsync()
        {
            if (ParentVm.Job == null)
                return;
            
            // IsNullOrEmpty rejects only null or "", so text made only of spaces still reaches the
            // API.
            if (string.IsNullOrEmpty(Comment))
            {
                mMessageboxService.ShowToast("Please leave your comment first", 1500);
                return;
            }

            if (!CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }

            mPlatformService.ShowNetworkIndicator();
            // If the progress service reports false, the post is skipped.
            if (!mProgressService.ShowProgress())
                return;

            try
            {
                // Uses the same "OWork" literal as GetComments in GetDataAsync, so posted comments
                // land in the list that gets reloaded.
                var comment = await mApiService.SendComment(ParentVm.Job.ObjectID, Comment, "OWork");
                // On a null reply the typed text is kept, so the user can send again without
                // retyping.
                if (comment != null)
                {
                    Comment = string.Empty;
                    Comments.Insert(0, new CommentItemViewModel(this, comment));
                }
            }
            catch (SessionExpiredException)
            {
                // Not awaited, so the indicators below are hidden straight after the handler
                // starts.
                HandleSessionExpiredAsync();
            }
            
            // Reached after success, a null reply or session expiry; other exceptions skip it.
            mPlatformService.HideNetworkIndicator();
            mProgressService.HideProgress();
        }

        #endregion

        #region public functions

        /// <summary>
        /// For a new job only the placeholder "--" is set; IsEditable keeps its default of false.
        /// </summary>
        public void InitData()
        {
            if (ParentVm.IsNew)
            {
                WorkNumber = "--";
            }
        }

        /// <summary>
        /// With hasProgress false, no indicator or progress is shown or hidden, so a caller can
        /// wrap several loads in one progress display.
        /// </summary>
        public async Task GetDataAsync(bool hasProgress = true)
        {
            if (ParentVm.Job == null)
                return;
            
            var job = ParentVm.Job;
            WorkNumber = job.ObjectNumber;
            // With no current activity, IsEditable keeps whatever value it had before.
            if (job.CurrentActivity != null)
            {
                // Example: "PendingClosure" gives IsEditable true; any code not listed here gives
                // false.
                switch (job.CurrentActivity.CurrentActivityCode)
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
            // Runs before the connectivity check, so HasSave is cleared even when the reload is
            // abandoned offline.
            ParentVm.HasSave = false;
            
            if (!CrossConnectivity.Current.IsConnected)
            {
                Mvx.Resolve<IMessageboxService>().ShowToast("Cannot connect internet.\nPlease recheck your connection.", 1500);
                return;
            }

            if (hasProgress)
            {
                mPlatformService.ShowNetworkIndicator();
                if (!mProgressService.ShowProgress())
                    return;
            }

            try
            {
                // Clearing before the request means a null result or an expired session leaves an
                // empty list rather than stale comments.
                Comments.Clear();
                var result = await mApiService.GetComments(ParentVm.Job.ObjectID, "OWork");
                // A null result or a null List leaves Comments empty.
                if (result != null && result.List != null)
                {
                    Comments.AddRange(result.List.Select(item => new CommentItemViewModel(this, item)));
                }
            }
            catch (SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }

            if (hasProgress)
            {
                mPlatformService.HideNetworkIndicator();
                mProgressService.HideProgress();
            }
        }

        #endregion
    }
}

/*
 * Backs a checklist screen for the job held by a parent CreateJobViewModel and writes the user's
 * choices back to the server. GetDataAsync copies the job's feedback fields into bindable
 * properties, works out whether the job may be edited from its current activity code, and loads
 * the job's candidate checklists into two collections that share indices. Picking a checklist name
 * through ChecklistItemClickCommand resolves it to a checklist and, when the job is editable and
 * the device is online, sends a full job update and stores the returned job on ParentVm.
 * SaveChecklistAsync pushes the feedback fields through UpdateFeedback, then submits the answers
 * for each item of the selected checklist. ParentVm, and for most paths ParentVm.Job, must be set
 * before InitData, GetDataAsync or any command runs, since each reads them without a null check.
 */
using System;
using velvivex.core.Services;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Navigation;
using velvivex.core.Models;
using System.Threading.Tasks;
using Plugin.Connectivity;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Platform;
using velvivex.core.Exceptions;

namespace velvivex.core.ViewModels
{
    public class ChecklistViewModel : BaseSubViewModel
    {
        
        public ChecklistViewModel(IMvxNavigationService navigationService,
                                  IMessageboxService messageboxService,
                                  IPlatformService platformService,
                                  IProgressService progressService,
                                  IApiService apiService,
                                  ICacheService cacheService) : base(navigationService, messageboxService, platformService, progressService, apiService, cacheService)
        {

        }

        /// <summary>
        /// Owning view model; its Job is the record every API call reads, and each successful
        /// update replaces ParentVm.Job with the job the server returns.
        /// </summary>
        CreateJobViewModel mParentVm;
        public CreateJobViewModel ParentVm
        {
            get { return mParentVm; }
            set
            {
                mParentVm = value;
                RaisePropertyChanged(() => ParentVm);
            }
        }

        /// <summary>
        /// Set only by GetDataAsync from the job's current activity code; when false, picking a
        /// checklist changes the local selection but sends nothing to the server.
        /// </summary>
        bool mIsEditable;
        public bool IsEditable
        {
            get { return mIsEditable; }
            set
            {
                mIsEditable = value;
                RaisePropertyChanged(() => IsEditable);
            }
        }

        string mWorkNumber;
        public string WorkNumber
        {
            get { return mWorkNumber; }
            set
            {
                mWorkNumber = value;
                RaisePropertyChanged(() => WorkNumber);
            }
        }

        /// <summary>
        /// Candidate checklists for the job, rebuilt in place by GetDataAsync with a placeholder
        /// named "--" at index 0, so position i matches position i in ChecklistNames.
        /// </summary>
        MvxObservableCollection<CheckList> mChecklists = new MvxObservableCollection<CheckList>();
        public MvxObservableCollection<CheckList> Checklists
        {
            get {
                return mChecklists;
            }
            set
            {
                mChecklists = value;
                RaisePropertyChanged(() => Checklists);
            }
        }

        /// <summary>
        /// Display names built from Checklists in the same order; the click handler maps a name
        /// back to a checklist through its index in this list.
        /// </summary>
        MvxObservableCollection<string> mChecklistNames = new MvxObservableCollection<string>();
        public MvxObservableCollection<string> ChecklistNames
        {
            get {
                return mChecklistNames;
            }
            set
            {
                mChecklistNames = value;
                RaisePropertyChanged(() => ChecklistNames);
            }
        }

		/// <summary>
		/// Checklist whose ID ChecklistItemClickAsync sends, and whose items SaveChecklistAsync
		/// turns into the submitted answers; null means no checklist, which is what choosing "--"
		/// produces.
		/// </summary>
		CheckList mSelectedChecklist;
        public CheckList SelectedChecklist
        {
            get { return mSelectedChecklist; }
            set
            {
                mSelectedChecklist = value;
                RaisePropertyChanged(() => SelectedChecklist);
            }
        }

        /// <summary>
        /// Gate for UpdateFeedback, which returns false at once while this is false; GetDataAsync
        /// sets it to true once a job is present.
        /// </summary>
        bool mIsFeedback;
        public bool IsFeedback
        {
            get { return mIsFeedback; }
            set
            {
                mIsFeedback = value;
                RaisePropertyChanged(() => IsFeedback);
            }
        }

        /// <summary>
        /// This and the next three strings are the values UpdateFeedback sends in place of the
        /// job's stored fields; GetDataAsync fills them from the job.
        /// </summary>
        string mClientsFeedback;
        public string ClientsFeedback
        {
            get { return mClientsFeedback; }
            set
            {
                mClientsFeedback = value;
                RaisePropertyChanged(() => ClientsFeedback);
            }
        }

        string mSiteObservationArrival;
        public string SiteObservationArrival
        {
            get { return mSiteObservationArrival; }
            set
            {
                mSiteObservationArrival = value;
                RaisePropertyChanged(() => SiteObservationArrival);
            }
        }

        string mJobDone;
        public string JobDone
        {
            get { return mJobDone; }
            set
            {
                mJobDone = value;
                RaisePropertyChanged(() => JobDone);
            }
        }

        string mPartReplacedQuantity;
        public string PartReplacedQuantity
        {
            get { return mPartReplacedQuantity; }
            set
            {
                mPartReplacedQuantity = value;
                RaisePropertyChanged(() => PartReplacedQuantity);
            }
        }

        public override async Task Initialize()
		{
			await base.Initialize();
		}

		/// <summary>
		/// Created once on first access and cached, so every binding gets the same command
		/// instance.
		/// </summary>
		MvxCommand<string> mChecklistItemClickCommand;
		public MvxCommand<string> ChecklistItemClickCommand
		{
			get
			{
				return mChecklistItemClickCommand ??
					(mChecklistItemClickCommand = new MvxCommand<string>(ChecklistItemClickAsync));
			}
		}
        /// <summary>
        /// While true, the next item event on Android is dropped and the flag cleared; GetDataAsync
        /// re-arms it when the loaded selection already matches the job, and a failed update
        /// re-arms it too.
        /// </summary>
        bool isFirstChecklistLoading = true;
        async void ChecklistItemClickAsync(string item)
		{
            // The dropped event changes nothing, not even SelectedChecklist, so the server is not
            // sent the checklist the job already has.
            if(isFirstChecklistLoading && mPlatformService.OS == OS.Android)
            {
                isFirstChecklistLoading = false;
                return;
            }
            
            // The "--" name stands for no checklist: the selection becomes null rather than the
            // placeholder object at index 0.
            if(item.Equals("--"))
            {
                this.SelectedChecklist = null;
            }
            else
            {
                // Names and checklists share indices, for example Checklists [--, A, B] and names
                // ["--", "A", "B"], so item "B" gives index 2 and Checklists[2] is B; with
                // repeated names IndexOf returns the first match.
                int index = ChecklistNames.IndexOf(item);
                this.SelectedChecklist = Checklists[index];
            }

            // The selection above is kept even when the job is read-only; only the server update
            // is skipped.
            if (!IsEditable)
            {
                return;
            }

			// check connectivity
			if (!CrossConnectivity.Current.IsConnected)
			{
				// With no network the user gets a toast and the method ends before any indicator
				// or spinner is shown.
				Mvx.Resolve<IMessageboxService>().ShowToast(
					"Cannot connect internet.\nPlease recheck your connection.");
				return;
			}

			mPlatformService.ShowNetworkIndicator();
			// Progress spinner
			var isShowProgress = mProgressService.ShowProgress();
            // ShowProgress reports whether the spinner could be shown; when it cannot, the update
            // is not attempted.
            if (!isShowProgress)
            {
                return;
            }

			try
			{
				var job = this.ParentVm.Job;
				// Every job field is resent as currently stored; referenced records go as their
				// ObjectID or null, nullable numbers and flags fall back to their defaults, an
				// acknowledgement time equal to DateTime.MinValue is sent as null, and the
				// checklist argument is the new SelectedChecklist rather than the job's own
				// CheckList.
				var updatedJob = await mApiService.UpdateJob(
				job.ObjectID,
				job.ScheduledStartDateTime,
				job.ScheduledEndDateTime,
				job.RequestorName,
				job.RequestorEmail,
				job.RequestorPhone,
				job.RequestorCellPhone,
				(job.Location == null) ? null : job.Location.ObjectID,
				job.LocationDescription,
				(job.Equipment == null) ? null : job.Equipment.ObjectID,
				(job.Route == null) ? null : job.Route.ObjectID,
				(job.TypeOfWork == null) ? null : job.TypeOfWork.ObjectID,
				(job.TypeOfService == null) ? null : job.TypeOfService.ObjectID,
				(job.TypeOfProblem == null) ? null : job.TypeOfProblem.ObjectID,
				job.Priority.GetValueOrDefault(),
				job.WorkDescription,
				job.Remarks,
				(job.JobUrgency == null) ? null : job.JobUrgency.ObjectID,
				job.IsStateADhocUrgent.GetValueOrDefault(),
				job.IsEquipmentDown.GetValueOrDefault(),
				job.PercentageComplete.GetValueOrDefault(),
				(job.CauseOfProblem == null) ? null : job.CauseOfProblem.ObjectID,
				(job.Resolution == null) ? null : job.Resolution.ObjectID,
				job.ResolutionDescription,
				(job.ActualTypeOfWork == null) ? null : job.ActualTypeOfWork.ObjectID,
				(job.ActualTypeOfService == null) ? null : job.ActualTypeOfService.ObjectID,
				(job.ActualTypeOfProblem == null) ? null : job.ActualTypeOfProblem.ObjectID,
				job.ActualStartDateTime,
				job.ActualEndDateTime,
				job.IsVerifiedCompletion.GetValueOrDefault(),
				(job.AcknowledgementDateTime.HasValue && (job.AcknowledgementDateTime.Value.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss") == "0001-01-01T00:00:00")) ? null : job.AcknowledgementDateTime,
				(this.SelectedChecklist == null) ? null : this.SelectedChecklist.ObjectID,
				(job.CheckListForSafety == null) ? null : job.CheckListForSafety.ObjectID,
				job.SignatureURL,
				job.SalesOrderNo,
				job.TaskComponent,
				job.ERPTicketID,
				job.ERPPRNumber,
				job.ReportedDateTime,
				job.RequestorDepartment,
				job.RequestorSignatureID,
				job.Latitude.GetValueOrDefault(),
				job.Longitude.GetValueOrDefault(),
				job.StreetNameByLongLat,
				job.JobCardSubmissionDateTime,
				job.ArrivalDateTime,
				job.BeforePictureID,
				job.AfterpictureID,
				job.InventoryItemDescription,
				job.EquipmentDownStartDateTime,
				job.EquipmentDownEndDateTime,
				job.Feedback,
				job.DefectCause,
				(job.BreakdownCode == null) ? null : job.BreakdownCode.ObjectID,
				(job.BreakdownSubCode == null) ? null : job.BreakdownSubCode.ObjectID,
				(job.ERPPriority == null) ? null : job.ERPPriority.ObjectID,
				job.ClientsFeedback,
				job.SiteObservationArrival,
				job.JobDone,
				job.PartReplacedQuantity,
				job.TMSCode
			);

            // On success the returned job becomes ParentVm.Job and the selection is replaced by
            // the checklist the server recorded, which may be a different instance from the entry
            // in Checklists.
            if(updatedJob != null)
            {
				Mvx.Resolve<IMessageboxService>().ShowToast("Updated job successfully");
				ParentVm.Job = updatedJob;
				this.SelectedChecklist = updatedJob.CheckList;
            }
            else
            {
                // A null result clears the selection and re-arms the first-load flag, so the next
                // Android item event is ignored as well.
                this.isFirstChecklistLoading = true;
                this.SelectedChecklist = null;
            }
			}
            catch(SessionExpiredException)
            {
                // Only SessionExpiredException is caught here; the handler is started without
                // being awaited, and execution goes on to hide the spinner.
                HandleSessionExpiredAsync();
            }

			// Close progress spinner.
			mPlatformService.HideNetworkIndicator();
			mProgressService.HideProgress();
		}


        MvxCommand mClearChecklistClickCommand;
        public MvxCommand ClearChecklistClickCommand
        {
            get
            {
                return mClearChecklistClickCommand ??
                    (mClearChecklistClickCommand = new MvxCommand(ClearChecklistClick));
            }
        }
        /// <summary>
        /// Clears the local selection only; nothing is sent to the server until the selection is
        /// saved or another item is picked.
        /// </summary>
        void ClearChecklistClick()
        {
            this.SelectedChecklist = null;
        }


		MvxCommand mResponseClickedCommand;
		public MvxCommand ResponseClickedCommand
		{
			get
			{
				return mResponseClickedCommand ??
					(mResponseClickedCommand = new MvxCommand(ResponseClicked));
			}
		}
        void ResponseClicked()
        {
            
        }


        /// <summary>
        /// For a new job the work number shows "--"; GetDataAsync later overwrites it with the
        /// job's ObjectNumber whenever a job exists.
        /// </summary>
        public void InitData()
        {
			if (ParentVm.IsNew)
			{
                this.WorkNumber = "--";
			}
        }

        /// <summary>
        /// Gets the data async.
        /// </summary>
        /// <returns>The data async.</returns>
        /// <param name="hasProgress">If set to <c>true</c> has progress.</param>
        public async Task GetDataAsync(bool hasProgress = true)
        {
            // Nothing is loaded when the parent has no job: the collections, selection and
            // IsEditable keep their earlier values.
            if (ParentVm.Job!=null)
            {
                var job = ParentVm.Job;
                this.WorkNumber = job.ObjectNumber;
                ClientsFeedback = job.ClientsFeedback;
                SiteObservationArrival = job.SiteObservationArrival;
                JobDone = job.JobDone;
                PartReplacedQuantity = job.PartReplacedQuantity;
                this.IsFeedback = true;
                // When CurrentActivity is null the switch is skipped and IsEditable keeps its
                // previous value.
                if (job.CurrentActivity != null)
                {
                    // Six activity codes make the job editable, for example "Draft" or
                    // "PendingClosure"; any other code, such as a completed state, makes it
                    // read-only.
                    switch (job.CurrentActivity.CurrentActivityCode)
                    {
                        case "Queried":
						case "Query":
                        case "Draft":
                        case "PendingAssignment":
                        case "PendingExecution":
                        case "PendingClosure":
							this.IsEditable = true;
							break;
                        default:
							this.IsEditable = false;
                            break;
                    }
                }
                // Saving is offered only for an existing job that is editable: IsNew true or
                // IsEditable false gives HasSave false.
                ParentVm.HasSave = (!ParentVm.IsNew && IsEditable);
            }
            else
            {
                return;
            }

			// check connectivity
			if (!CrossConnectivity.Current.IsConnected)
			{
				Mvx.Resolve<IMessageboxService>().ShowToast(
					"Cannot connect internet.\nPlease recheck your connection.");
				return;
			}

            // When hasProgress is false no indicator or spinner is shown and the load runs
            // silently; when it is true and the spinner cannot be shown, nothing is loaded.
            if (hasProgress)
            {
				mPlatformService.ShowNetworkIndicator();
				// Progress spinner
				var isShowProgress = mProgressService.ShowProgress();
                if (!isShowProgress)
                {
                    return;
                }
			}

            try
            {
				// The backing collections are cleared in place rather than replaced, so views
				// bound to the same instances see the reset and the later additions.
				mChecklists.Clear();
				mChecklistNames.Clear();

                // The placeholder is added before the API call, so it stays at index 0 even when
                // the request returns no checklists.
                mChecklists.Add(new CheckList { ObjectName = "--" });

                // Candidates are requested by job ID plus the IDs of its equipment, type of work
                // and type of service, each sent as null when the job lacks that reference.
                var response = await mApiService.GetChecklistsForJob(
					ParentVm.Job.ObjectID,
					(ParentVm.Job.Equipment == null) ? null : ParentVm.Job.Equipment.ObjectID,
					(ParentVm.Job.TypeOfWork == null) ? null : ParentVm.Job.TypeOfWork.ObjectID,
					(ParentVm.Job.TypeOfService == null) ? null : ParentVm.Job.TypeOfService.ObjectID);
                // A null response, a null list or an empty list leaves only the placeholder, so
                // the picker offers just "--".
                if(response!=null && response.List != null && response.List.Count > 0)
                {
                    this.Checklists.AddRange(response.List);
                }
                // Names are projected from Checklists after every addition, which keeps the two
                // collections the same length and order.
                this.ChecklistNames.AddRange(from item in this.Checklists select item.ObjectName);

                // When the current selection already matches the job's checklist, both null or
                // both with the same ObjectID, the flag is re-armed so the Android item event that
                // follows the reload sends no update.
                if(this.SelectedChecklist == null && ParentVm.Job.CheckList == null ||
                   (this.SelectedChecklist!=null && ParentVm.Job.CheckList!=null && this.SelectedChecklist.ObjectID.Equals(ParentVm.Job.CheckList.ObjectID)))
                {
                    isFirstChecklistLoading = true;
                }
                // A change event is raised explicitly for ChecklistNames after it is filled.
                this.RaisePropertyChanged(() => ChecklistNames);
                // The selection is taken from the job, not from Checklists, so after a reload it
                // reflects what the server has stored.
                this.SelectedChecklist = ParentVm.Job.CheckList;

            }catch(SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }

            if (hasProgress)
            {
				// Close progress spinner.
				mPlatformService.HideNetworkIndicator();
				mProgressService.HideProgress();
			}
        }

        /// <summary>
        /// Without a selected checklist, requestdata stays null and only the feedback fields are
        /// sent; the method is async void, so callers cannot await it or see its result.
        /// </summary>
        public async void SaveChecklistAsync(bool hasProgress = true)
        {

            List<Dictionary<string,object>> requestdata = null;
            if (SelectedChecklist != null)
            {
                requestdata = new List<Dictionary<string, object>>();
                // Each item becomes one dictionary with its ObjectID, a list of response IDs and
                // its Remarks; an item with no answer still goes in with an empty list.
                foreach (var item in SelectedChecklist.CheckListItems)
                {
                    var aChecklistInDict = new Dictionary<string, object>();
                    List<string> responseIds = new List<string>();

                    // The mandatory and optional branches give the same result: types 0 and 1 add
                    // SelectedItemID when it is not empty, type 2 adds every ID in
                    // SelectedItemIDs, and any other type adds none.
                    if(item.IsMandatoryField == 1)
                    {
                        switch (item.CheckListType)
                        {
                            case 0:
                            case 1:
                                if (!String.IsNullOrEmpty(item.SelectedItemID))
                                {
                                    responseIds.Add(item.SelectedItemID);
                                }
                                break;
                            case 2:
                                if (item.SelectedItemIDs != null && item.SelectedItemIDs.Count > 0)
                                {
                                    responseIds.AddRange(item.SelectedItemIDs);
                                }
                                break;
                            default:
                                break;
                        }

                    }
                    else
                    {
						switch (item.CheckListType)
						{
							case 0:
							case 1:
								if (!String.IsNullOrEmpty(item.SelectedItemID))
								{
									responseIds.Add(item.SelectedItemID);
								}
								break;
							case 2:
								if (item.SelectedItemIDs != null)
								{
									responseIds.AddRange(item.SelectedItemIDs);
								}
								break;
							default:
								break;
						}

                    }
                  
                    aChecklistInDict.Add("ChecklistItemID", item.ObjectID);
                    aChecklistInDict.Add("ChecklistResponseIDs", responseIds);
                    aChecklistInDict.Add("Remarks", item.Remarks);
                    requestdata.Add(aChecklistInDict);
                }
                
            }

			// check connectivity
			if (!CrossConnectivity.Current.IsConnected)
			{
				Mvx.Resolve<IMessageboxService>().ShowToast(
					"Cannot connect internet.\nPlease recheck your connection.");
				return;
			}


            // Connectivity is checked after the request is built, so an offline save ends with a
            // toast and nothing sent.
            if (hasProgress)
            {
				mPlatformService.ShowNetworkIndicator();
				// Progress spinner
				var isShowProgress = mProgressService.ShowProgress();
                if (!isShowProgress)
                {
                    return;
                }
            }

            try
            {

                // Feedback goes first, with its own spinner turned off because this method already
                // shows one; checker records whether that update succeeded.
                var checker = await this.UpdateFeedback(false);

                // The checklist is submitted even when the feedback update failed; a returned job
                // replaces ParentVm.Job and counts as success.
                if(requestdata!=null)
                {
                    var submitesult = await mApiService.SubmitChecklist(ParentVm.Job.ObjectID, requestdata);

                    if (submitesult != null)
                    {
                        ParentVm.Job = submitesult;
                        checker = true;
                    }
                }

                // The "Submitted!" toast appears when either call succeeded, and only when the
                // spinner was requested.
                if (checker && hasProgress)
                {
                    mMessageboxService.ShowToast("Submitted!");
                }


			}
            catch(SessionExpiredException)
            {
                HandleSessionExpiredAsync();
            }

            if (hasProgress)
            {
				// Close progress spinner.
				mPlatformService.HideNetworkIndicator();
				mProgressService.HideProgress();
			}
		}

        /// <summary>
        /// Sends a full job update that uses this view model's four feedback strings and the job's
        /// own CheckList ID, and returns true only when the server sends back a job.
        /// </summary>
        public async Task<bool> UpdateFeedback(bool hasProgress)
        {
            // Returns false without calling the API while IsFeedback is false, which is the case
            // until GetDataAsync has loaded a job.
            if (!IsFeedback)
				return false;

            // With hasProgress false, as when SaveChecklistAsync calls this, the caller's spinner
            // is left untouched.
            if (hasProgress)
            {
				mPlatformService.ShowNetworkIndicator();
				// Progress spinner
				var isShowProgress = mProgressService.ShowProgress();
				if (!isShowProgress)
					return false;
			}

            try
            {
				var job = this.ParentVm.Job;
				// Apart from the checklist argument, which is the job's stored CheckList, and the
				// four feedback strings, which come from this view model, the arguments match the
				// update in ChecklistItemClickAsync.
				var updatedJob = await mApiService.UpdateJob(
				job.ObjectID,
				job.ScheduledStartDateTime,
				job.ScheduledEndDateTime,
				job.RequestorName,
				job.RequestorEmail,
				job.RequestorPhone,
				job.RequestorCellPhone,
				(job.Location == null) ? null : job.Location.ObjectID,
				job.LocationDescription,
				(job.Equipment == null) ? null : job.Equipment.ObjectID,
				(job.Route == null) ? null : job.Route.ObjectID,
				(job.TypeOfWork == null) ? null : job.TypeOfWork.ObjectID,
				(job.TypeOfService == null) ? null : job.TypeOfService.ObjectID,
				(job.TypeOfProblem == null) ? null : job.TypeOfProblem.ObjectID,
				job.Priority.GetValueOrDefault(),
				job.WorkDescription,
				job.Remarks,
				(job.JobUrgency == null) ? null : job.JobUrgency.ObjectID,
				job.IsStateADhocUrgent.GetValueOrDefault(),
				job.IsEquipmentDown.GetValueOrDefault(),
				job.PercentageComplete.GetValueOrDefault(),
				(job.CauseOfProblem == null) ? null : job.CauseOfProblem.ObjectID,
				(job.Resolution == null) ? null : job.Resolution.ObjectID,
				job.ResolutionDescription,
				(job.ActualTypeOfWork == null) ? null : job.ActualTypeOfWork.ObjectID,
				(job.ActualTypeOfService == null) ? null : job.ActualTypeOfService.ObjectID,
				(job.ActualTypeOfProblem == null) ? null : job.ActualTypeOfProblem.ObjectID,
				job.ActualStartDateTime,
				job.ActualEndDateTime,
				job.IsVerifiedCompletion.GetValueOrDefault(),
				(job.AcknowledgementDateTime.HasValue && (job.AcknowledgementDateTime.Value.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss") == "0001-01-01T00:00:00")) ? null : job.AcknowledgementDateTime,
				(job.CheckList == null) ? null : job.CheckList.ObjectID,
				(job.CheckListForSafety == null) ? null : job.CheckListForSafety.ObjectID,
				job.SignatureURL,
				job.SalesOrderNo,
				job.TaskComponent,
				job.ERPTicketID,
				job.ERPPRNumber,
				job.ReportedDateTime,
				job.RequestorDepartment,
				job.RequestorSignatureID,
				job.Latitude.GetValueOrDefault(),
				job.Longitude.GetValueOrDefault(),
				job.StreetNameByLongLat,
				job.JobCardSubmissionDateTime,
				job.ArrivalDateTime,
				job.BeforePictureID,
				job.AfterpictureID,
				job.InventoryItemDescription,
				job.EquipmentDownStartDateTime,
				job.EquipmentDownEndDateTime,
				job.Feedback,
				job.DefectCause,
				(job.BreakdownCode == null) ? null : job.BreakdownCode.ObjectID,
				(job.BreakdownSubCode == null) ? null : job.BreakdownSubCode.ObjectID,
				(job.ERPPriority == null) ? null : job.ERPPriority.ObjectID,
				this.ClientsFeedback,
				this.SiteObservationArrival,
				this.JobDone,
				this.PartReplacedQuantity,
				job.TMSCode
			);

				// The spinner is hidden before the early return, so the shared hide at the end of
				// the method runs only on the failure paths.
				if (updatedJob != null)
				{
					ParentVm.Job = updatedJob;
                    if (hasProgress)
                    {
						mPlatformService.HideNetworkIndicator();
						mProgressService.HideProgress();
                    }
					return true;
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
			// A null result or an expired session ends here with false, after the spinner is
			// hidden when it was shown.
			return false;
        }

	}
}

/*
 * Turns one ClaimItem into display text for a row in the claim list of a CreateClaimViewModel, and
 * lets that row delete itself from the parent. Assigning ClaimItem fans out into the date, type
 * and detail properties, and each date setter in turn derives its own text property, so one
 * assignment updates every bound field. The delete command reads HasDelete and ClaimItem and
 * changes ParentVm.ClaimItems, the list this row lives in. Deleting an item that has an ObjectID
 * also goes through ParentVm.DeleteClaimItem, and the row is removed only after that call returns
 * true.
 */
using Velvivex.Core.Helpers;
using Velvivex.Core.Models;
using Velvivex.Core.Services;
using MvvmCross.ViewModels;
using MvvmCross.Commands;
using MvvmCross;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Velvivex.Core.ViewModels.Items
{
    public class ChildClaimItemViewModel : BaseItemViewModel
    {
        #region Backing Fields

        private ClaimItem mClaimItem;
        private DateTime? mStartTime;
        private string mStartTimeText;
        private DateTime? mEndTime;
        private string mEndTimeText;

        private DateTime? mCreatedDateTime;
        private string mCreatedDateTimeText;

        private DateTime? mCreateDateTime;
        private string mCreateDateTimeText;

        private string mClaimType;
        private bool mHasDelete;
        private string mClaimDetailType;
        #endregion

        #region Constructors

        public ChildClaimItemViewModel(CreateClaimViewModel viewModel, ClaimItem claim, bool hasDelete)
        {
            ClaimItem = claim;
            HasDelete = hasDelete;
            ParentVm = viewModel;
        }

        #endregion

        #region Properties
        public CreateClaimViewModel ParentVm { get; set; }

        /// <summary>
        /// The setter stores the model and then pushes its fields through the other property
        /// setters, so each derived field raises its own change notification before the one for
        /// ClaimItem itself.
        /// </summary>
        public ClaimItem ClaimItem
        {
            get
            {
                return mClaimItem;
            }
            set
            {
                mClaimItem = value;
                if (value != null)
                {
                    CreatedDateTime = value.CreatedDateTime;
                    StartTime = value.StartDateTime;
                    EndTime = value.EndDateTime;
                    ClaimType = value.ClaimTypeText;
                    // ClaimType picks which related object supplies the detail text: 0 uses the OT
                    // request's job type, 1 the allowance type and 2 the transport type, and a
                    // missing object at any level gives "--". For example, ClaimType 0 with an
                    // OTRequest whose OTJobType is null gives "--".
                    switch (value.ClaimType)
                    {
                        case 0:
                            ClaimDetailType = value.OTRequest != null ? (value.OTRequest.OTJobType != null ? value.OTRequest.OTJobType.ObjectName : "--") : "--";
                            break;
                        case 1:
                            ClaimDetailType = value.AllowanceType != null ? value.AllowanceType.ObjectName : "--";
                            break;
                        case 2:
                            ClaimDetailType = value.TransportType != null ? value.TransportType.ObjectName : "--";
                            break;
                        // Any other ClaimType leaves ClaimDetailType as it was, so a reused row
                        // keeps the detail text of its previous claim and a new row keeps null.
                        default:
                            break;
                    }
                }
                else
                {
                    // A null claim shows "--" for the created text, type and detail;
                    // CreatedDateTimeText is written directly here, not through the
                    // CreatedDateTime setter.
                    CreatedDateTimeText = "--";
                    ClaimType = "--";
                    ClaimDetailType = "--";
                }
                RaisePropertyChanged(() => ClaimItem);
            }
        }

        public DateTime? StartTime
        {
            get
            {
                return mStartTime;
            }
            set
            {
                mStartTime = value;
                // A null start time shows "--"; otherwise DateHelper.ToDateTimeString gives the
                // text, and StartTimeText raises its notification before StartTime does.
                StartTimeText = value.HasValue ? DateHelper.ToDateTimeString(value) : "--";
                RaisePropertyChanged(() => StartTime);
            }
        }

        public string StartTimeText
        {
            get
            {
                return mStartTimeText;
            }
            set
            {
                mStartTimeText = value;
                RaisePropertyChanged(() => StartTimeText);
            }
        }

        public DateTime? EndTime
        {
            get
            {
                return mEndTime;
            }
            set
            {
                mEndTime = value;
                EndTimeText = value.HasValue ? DateHelper.ToDateTimeString(value) : "--";
                RaisePropertyChanged(() => EndTime);
            }
        }

        public string EndTimeText
        {
            get
            {
                return mEndTimeText;
            }
            set
            {
                mEndTimeText = value;
                RaisePropertyChanged(() => EndTimeText);
            }
        }

        public DateTime? CreatedDateTime
        {
            get
            {
                return mCreatedDateTime;
            }
            set
            {
                mCreatedDateTime = value;
                CreatedDateTimeText = mCreatedDateTime.HasValue ? DateHelper.ToDateTimeString(mCreatedDateTime) : "--";
                RaisePropertyChanged(() => CreatedDateTime);
            }
        }

        public string CreatedDateTimeText
        {
            get
            {
                return mCreatedDateTimeText;
            }
            set
            {
                mCreatedDateTimeText = value;
                RaisePropertyChanged(() => CreatedDateTimeText);
            }
        }

        public DateTime? CreateDateTime
        {
            get
            {
                return mCreateDateTime;
            }
            set
            {
                mCreateDateTime = value;
                // Unlike the other date properties in this row, a null value here gives an empty
                // string rather than "--".
                CreateDateTimeText = mCreateDateTime.HasValue ? DateHelper.ToDateTimeString(mCreateDateTime) : string.Empty;
                RaisePropertyChanged(() => CreateDateTime);
            }
        }

        public string CreateDateTimeText
        {
            get
            {
                return mCreateDateTimeText;
            }
            set
            {
                mCreateDateTimeText = value;
                RaisePropertyChanged(() => CreateDateTimeText);
            }
        }

        public string ClaimType
        {
            get
            {
                return mClaimType;
            }
            set
            {
                mClaimType = value;
                RaisePropertyChanged(() => ClaimType);
            }
        }

        public bool HasDelete
        {
            get
            {
                return mHasDelete;
            }
            set
            {
                mHasDelete = value;
                RaisePropertyChanged(() => HasDelete);
            }
        }

        public string ClaimDetailType
        {
            get
            {
                return mClaimDetailType;
            }
            set
            {
                mClaimDetailType = value;
                RaisePropertyChanged(() => ClaimDetailType);
            }
        }
        #endregion

        #region Command

        #region DeleteClickCommand
        private MvxCommand mDeleteClickCommand;

        /// <summary>
        /// The command is created on first read and then reused, so every binding sees the same
        /// instance.
        /// </summary>
        public MvxCommand DeleteClickCommand => mDeleteClickCommand ?? (mDeleteClickCommand = new MvxCommand(DeleteClick));

        /// <summary>
        /// Rows with HasDelete false ignore the tap. An item without an ObjectID is dropped from
        /// the parent's list at once, with no prompt and no call to DeleteClaimItem. An item with
        /// an ObjectID needs at least two rows in the list and a confirmed dialog.
        /// </summary>
        private async void DeleteClick()
        {
            if (HasDelete)
            {
                if (ClaimItem.ObjectID == null)
                {
                    ParentVm.ClaimItems.Remove(this);
                }
                else
                {
                    // With one row left, an item that has an ObjectID is kept and a toast is shown
                    // instead; for example, a list holding a single such claim can't be emptied
                    // from here.
                    if (ParentVm.ClaimItems.Count <= 1)
                    {
                        Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Could't delete the item! Need at least 1 item be in place", 1500);
                        return;
                    }

                    // Tapping "No" returns with no change; "Yes" runs the async delegate below.
                    Mvx.IoCProvider.Resolve<IMessageboxService>().ShowOptions("Delete Claim Item", "Are you sure you want to delete this item?", "No",
                        delegate
                        {
                            return;
                        }, "Yes", async delegate
                        {
							var result = await ParentVm.DeleteClaimItem(ClaimItem.ObjectID);
                            // The row is removed and the toast shown only when DeleteClaimItem
                            // returns true; on false the row stays and nothing more is shown here.
                            if (result)
                            {
                                ParentVm.ClaimItems.Remove(this);
                                Mvx.IoCProvider.Resolve<IMessageboxService>().ShowToast("Deleted!", 1500);
                            }
                            return;
                        }, cancellable: true);
                }
            }
        }
        #endregion

        #endregion
    }
}

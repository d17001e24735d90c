/*
 * Holds one work-cost row's number, type and description for display and forwards the row's edit,
 * delete and draft commands to the owning WorkCostViewModel. Each command is created lazily on
 * first access and then cached, so bindings always see the same instance. The forwarding handlers
 * call parameterless parent methods and pass nothing about this row.
 */
using System;
using MvvmCross.Core.ViewModels;

namespace velvivex.core.ViewModels.Items
{
    public class WorkCostItemViewModel : BaseItemViewModel
    {
        /// <summary>
        /// WorkCostVM must be non-null before the edit, delete or draft commands run, since their
        /// handlers dereference it without a check.
        /// </summary>
        public WorkCostItemViewModel(WorkCostViewModel WorkCostVM)
        {
            this.WorkCostVM = WorkCostVM;
        }

        public WorkCostViewModel WorkCostVM { get; set; }

        private String mNo;
        /// <summary>
        /// Each setter raises change notification on every assignment, even when the value is
        /// unchanged.
        /// </summary>
        public String No
        {
            get { return mNo; }
            set
            {
                mNo = value;
                RaisePropertyChanged("No");
            }
        }

        private String mType;
        public String Type
        {
            get { return mType; }
            set
            {
                mType = value;
                RaisePropertyChanged("Type");
            }
        }

        private String mDescription;
        public String Description
        {
            get { return mDescription; }
            set
            {
                mDescription = value;
                RaisePropertyChanged("Description");
            }
        }

        private MvxCommand mCloseNewWorkCostClickCommand;
        public MvxCommand CloseNewWorkCostClickCommand
        {
            get
            {
                // The ?? assignment creates the command once; later reads return the cached
                // instance.
                return mCloseNewWorkCostClickCommand ??
                       (mCloseNewWorkCostClickCommand = new MvxCommand(CloseNewWorkCostClick));
            }
        }
        private void CloseNewWorkCostClick()
        {
        }


        private MvxCommand mEditClickCommand;
        public MvxCommand EditClickCommand
        {
            get
            {
                return mEditClickCommand ??
                       (mEditClickCommand = new MvxCommand(EditClick));
            }
        }

        private void EditClick()
        {
            // Forwards to the parent with no argument identifying this row.
            WorkCostVM.EditClick();
        }

        private MvxCommand mDeleteClickCommand;
        public MvxCommand DeleteClickCommand
        {
            get
            {
                return mDeleteClickCommand ??
                       (mDeleteClickCommand = new MvxCommand(DeleteClick));
            }
        }

        private void DeleteClick()
        {
            // Forwards to the parent's DeleteClick without any reference to this row.
            WorkCostVM.DeleteClick();
        }

        private MvxCommand mDraftClickCommand;
        public MvxCommand DraftClickCommand
        {
            get
            {
                return mDraftClickCommand ??
                       (mDraftClickCommand = new MvxCommand(DraftClick));
            }
        }

        private void DraftClick()
        {
            // Forwards to the parent's DraftClick, passing nothing about this row.
            WorkCostVM.DraftClick();
        }


    }
}

/*
 * Represents one work cost entry as a bindable row with number, type and description. The values
 * are set by the owner after construction. Its edit, delete and draft commands pass straight
 * through to the owning WorkCostViewModel, so the row itself holds no edit or delete logic.
 */
using System;
using MvvmCross.Commands;

namespace Velvivex.Core.ViewModels.Items
{
    public class WorkCostItemViewModel : BaseItemViewModel
    {
        public WorkCostViewModel WorkCostVM { get; set; }
        /// <summary>
        /// The owner is the only state set at construction. No, Type and Description start as null
        /// until assigned.
        /// </summary>
        public WorkCostItemViewModel(WorkCostViewModel WorkCostVM)
        {
            this.WorkCostVM = WorkCostVM;
        }

        string mNo;
        public string No
        {
            get { return mNo; }
            set
            {
                mNo = value;
                RaisePropertyChanged("No");
            }
        }

        string mType;
        public string Type
        {
            get { return mType; }
            set
            {
                mType = value;
                RaisePropertyChanged("Type");
            }
        }

        string mDescription;
        public string Description
        {
            get { return mDescription; }
            set
            {
                mDescription = value;
                RaisePropertyChanged("Description");
            }
        }

        // New WC
        MvxCommand mCloseNewWorkCostClickCommand;
        public MvxCommand CloseNewWorkCostClickCommand => mCloseNewWorkCostClickCommand ?? (mCloseNewWorkCostClickCommand = new MvxCommand(CloseNewWorkCostClick));
        void CloseNewWorkCostClick()
        {

        }


        MvxCommand mEditClickCommand;
        /// <summary>
        /// Built on first access and cached, like the other commands here.
        /// </summary>
        public MvxCommand EditClickCommand => mEditClickCommand ?? (mEditClickCommand = new MvxCommand(EditClick));
        void EditClick()
        {
            // Delegates to the owner's EditClick with no arguments.
            WorkCostVM.EditClick();
        }

        MvxCommand mDeleteClickCommand;
        public MvxCommand DeleteClickCommand => mDeleteClickCommand ?? (mDeleteClickCommand = new MvxCommand(DeleteClick));
        void DeleteClick()
        {
            // Delegates to the owner's DeleteClick with no arguments.
            WorkCostVM.DeleteClick();
        }

        MvxCommand mDraftClickCommand;
        public MvxCommand DraftClickCommand => mDraftClickCommand ?? (mDraftClickCommand = new MvxCommand(DraftClick));
        void DraftClick()
        {
            // Delegates to the owner's DraftClick with no arguments.
            WorkCostVM.DraftClick();
        }
    }
}

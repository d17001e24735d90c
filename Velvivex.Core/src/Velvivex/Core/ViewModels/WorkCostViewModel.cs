/*
 * Holds the cost rows for a job shown under a parent CreateJobViewModel. It exposes a work number,
 * a total label and an observable collection of WorkCostItemViewModel rows. Initialize seeds the
 * collection with five rows, each linked back to this view model. The add, edit, delete and draft
 * actions currently only show a short toast.
 */
using System.Threading.Tasks;
using Velvivex.Core.ViewModels;
using MvvmCross.ViewModels;
using MvvmCross.Commands;
using Velvivex.Core.Services;
using Velvivex.Core.ViewModels.Items;
using MvvmCross.Navigation;

namespace Velvivex.Core.ViewModels
{
    public class WorkCostViewModel : BaseSubViewModel
    {
        public WorkCostViewModel(IMvxNavigationService navigationService,
                                     IMessageboxService messageboxService,
                                     IPlatformService platformService,
                                     IProgressService progressService,
                                     IApiService apiService,
                                     ICacheService cacheService)
			:base(navigationService, messageboxService, platformService, progressService, apiService, cacheService)
		{

		}

        /// <summary>
        /// Parent job screen, assigned by the owner after construction and raising a change
        /// notification so bindings can follow it.
        /// </summary>
        private CreateJobViewModel mParentVm;
        public CreateJobViewModel ParentVm
        {
            get { return mParentVm; }
            set
            {
                mParentVm = value;
                RaisePropertyChanged("ParentVm");
            }
        }

        /// <summary>
        /// Starts at "1" until a caller sets another value.
        /// </summary>
        private string mWorkNumber = "1";
        public string WorkNumber
        {
            get { return mWorkNumber; }
            set
            {
                mWorkNumber = value;
                RaisePropertyChanged("WorkNumber");
            }
        }

        /// <summary>
        /// Bound as display text; it is not computed from the rows in this class.
        /// </summary>
        private string mItemsTotal;
        public string ItemsTotal
        {
            get { return mItemsTotal; }
            set
            {
                mItemsTotal = value;
                RaisePropertyChanged("ItemsTotal");
            }
        }

        private MvxObservableCollection<WorkCostItemViewModel> mWorkCosts = new MvxObservableCollection<WorkCostItemViewModel>();
        public MvxObservableCollection<WorkCostItemViewModel> WorkCosts
        {
            get { return mWorkCosts; }
            set
            {
                mWorkCosts = value;
                RaisePropertyChanged("WorkCosts");
            }
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // Each of the five rows gets this view model as its owner, so its buttons can call
            // EditClick, DeleteClick or DraftClick here.
            for (int i = 0; i < 5; i++)
            {
                WorkCosts.Add(new WorkCostItemViewModel(this));
            }
        }

        private MvxCommand mNewWorkCostClickCommand;
        public MvxCommand NewWorkCostClickCommand
        {
            // The command is built on first access and then cached, so bindings always receive the
            // same instance.
            get { return mNewWorkCostClickCommand ?? (mNewWorkCostClickCommand = new MvxCommand(NewWorkCostClick)); }
            
        }
        private void NewWorkCostClick()
        {
            this.mMessageboxService.ShowToast("Not impliment!", 1500);
        }


        /// <summary>
        /// Public so that row items can invoke it through their owner reference; like the other
        /// actions, it shows a 1500 ms toast.
        /// </summary>
        public void EditClick()
        {
            this.mMessageboxService.ShowToast("Not impliment!", 1500);
        }
        public void DeleteClick()
        {
            this.mMessageboxService.ShowToast("Not impliment!", 1500);
        }
        public void DraftClick()
        {
            this.mMessageboxService.ShowToast("Not impliment!", 1500);
        }
        
    }
}

/*
 * Maps each ViewPager position of the job screen to a fragment, binding each one to a matching
 * child view model taken from the CreateJobViewModel given at construction. Fragments are created
 * on demand in GetItem, and the page order is set by the switch cases.
 */
using Android.Runtime;
using Android.Support.V4.App;
using velvivex.core.ViewModels;
using velvivex.droid.Views.Fragments;
using MvvmCross.Droid.Support.V4;

namespace velvivex.droid.Controls
{
    public class CreateJobPagerAdapter : FragmentPagerAdapter
    {
        CreateJobViewModel mViewModel;
        /// <summary>
        /// Matches the switch cases 0 through 10; raising it without adding a case sends the extra
        /// positions to the default.
        /// </summary>
        static int TotalCount = 11;

        public CreateJobPagerAdapter(FragmentManager fm, CreateJobViewModel viewModel)
            : base(fm)
        {
            mViewModel = viewModel;
        }

        public override int Count
        {
            get
            {
                return TotalCount;
            }
        }

        public override Fragment GetItem(int position)
        {
            // Positions are fixed tab slots: reordering cases changes which tab shows which view
            // model, e.g. position 5 shows ChecklistVm.
            switch (position)
            {
                case 0:
                    return new JobDetailsFragment { ViewModel = mViewModel.DetailsVm };
                case 1:
                    return new ResolutionFragment { ViewModel = mViewModel.ResolutionVm };
                case 2:
                    return new TechniciansFragment { ViewModel = mViewModel.TechniciansVm };
                case 3:
                    return new WorkAssignmentHistoryFragment { ViewModel = mViewModel.WorkAssignmentHistoryVm };
                case 4:
                    return new TechnicianTrackingHistoryFragment { ViewModel = mViewModel.TechnicianTrackingHistoryVm };
                case 5:
                    return new ChecklistFragment { ViewModel = mViewModel.ChecklistVm };
                case 6:
                    return new ChecklistForSafetyFragment { ViewModel = mViewModel.ChecklistForSafetyVm };
                case 7:
                    return new SignatureFragment { ViewModel = mViewModel.SignatureVm };
                case 8:
                    return new CommentFragment { ViewModel = mViewModel.CommentVm };
                case 9:
                    return new AttachmentFragment { ViewModel = mViewModel.AttachmentVm };
                case 10:
                    return new EquipmentMaintenanceHistoryFragment { ViewModel = mViewModel.EquipmentMaintenanceHistoryVm };
                // Returns the same fragment type and view model as position 9.
                default:
                    return new AttachmentFragment { ViewModel = mViewModel.AttachmentVm };
            }
        }
    }
}

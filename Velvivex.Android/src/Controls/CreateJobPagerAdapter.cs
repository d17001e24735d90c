/*
 * Supplies the job-creation pager with its fragments. Each of the eleven positions maps to a
 * fragment type, and that fragment is bound to the matching child view model taken from the shared
 * CreateJobViewModel. Because a child view model is read at the moment GetItem runs, it must
 * already be populated on the parent by then. Positions outside 0 to 10 fall back to the
 * attachment fragment.
 */
using Android.Content;
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;
using Velvivex.Core.ViewModels;

namespace Velvivex.Android.Controls
{
    public class CreateJobPagerAdapter : FragmentPagerAdapter
    {
        /// <summary>
        /// Matches the cases 0 through 10 below. Adding a page means raising this value and adding
        /// a case, otherwise the new page is never requested.
        /// </summary>
        static int TotalCount = 11;

        CreateJobViewModel mViewModel;

        public CreateJobPagerAdapter(FragmentManager fm, CreateJobViewModel viewModel) : base(fm)
        {
            mViewModel = viewModel;
        }

        public override int Count
        {
            get => TotalCount;
        }

        public override AndroidX.Fragment.App.Fragment GetItem(int position)
        {
            switch (position)
            {
                
                case 0:
                    return new Views.Fragments.JobDetailsFragment() { ViewModel = mViewModel.DetailsVm };
                case 1:
                    return new Views.Fragments.ResolutionFragment() {ViewModel=mViewModel.ResolutionVm};
                case 2:
                    return new Views.Fragments.TechniciansFragment() { ViewModel = mViewModel.TechniciansVm };
                case 3:
                    return new Views.Fragments.WorkAssignmentHistoryFragment() { ViewModel = mViewModel.WorkAssignmentHistoryVm };
                case 4:
                    return new Views.Fragments.TechnicianTrackingHistoryFragment() { ViewModel = mViewModel.TechnicianTrackingHistoryVm };
                case 5:
                    return new Views.Fragments.ChecklistFragment() { ViewModel = mViewModel.ChecklistVm };
                case 6:
                    return new Views.Fragments.ChecklistForSafetyFragment() { ViewModel = mViewModel.ChecklistForSafetyVm };

                case 7:
                    return new Views.Fragments.SignatureFragment() { ViewModel = mViewModel.SignatureVm };
                case 8:
                    return new Views.Fragments.CommentFragment() { ViewModel = mViewModel.CommentVm };
                case 9:
                    return new Views.Fragments.AttachmentFragment() { ViewModel = mViewModel.AttachmentVm };
                case 10:
                    return new Views.Fragments.EquipmentMaintenanceHistoryFragment() { ViewModel = mViewModel.EquipmentMaintenanceHistoryVm };
                // Not reached for positions below Count, since every position from 0 to 10 has its
                // own case.
                default:
                    return new Views.Fragments.AttachmentFragment() { ViewModel = mViewModel.AttachmentVm };
            }
        }
    }
}

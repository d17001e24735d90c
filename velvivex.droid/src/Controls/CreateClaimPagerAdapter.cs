/*
 * Supplies claim-creation tabs to a ViewPager, giving every fragment the same CreateClaimViewModel
 * passed in at construction.
 */
using Android.Runtime;
using Android.Support.V4.App;
using velvivex.core.ViewModels;
using velvivex.droid.Views.Fragments;
using MvvmCross.Droid.Support.V4;

namespace velvivex.droid.Controls
{
    public class CreateClaimPagerAdapter : FragmentPagerAdapter
    {
        CreateClaimViewModel mViewModel;
        /// <summary>
        /// Fixed page count shared by every instance.
        /// </summary>
        static int TotalCount = 9;

        public CreateClaimPagerAdapter(FragmentManager fm, CreateClaimViewModel viewModel)
            : base(fm)
        {
            mViewModel = viewModel;
        }

        public override int Count
        {
            get
            {
                // Count reports nine pages while GetItem has two explicit cases, so positions 2
                // through 8 each get a new ClaimCommentsFragment.
                return TotalCount;
            }
        }

        public override Fragment GetItem(int position)
        {
            switch (position)
            {
                case 0:
                    return new ClaimDetailsTabFragment { ViewModel = mViewModel };
                case 1:
                    return new ClaimAttachmentFragment { ViewModel = mViewModel };
                default:
                    return new ClaimCommentsFragment { ViewModel = mViewModel };
            }
        }
    }
}

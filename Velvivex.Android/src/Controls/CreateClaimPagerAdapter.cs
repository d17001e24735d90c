/*
 * Supplies the claim-creation pager with its fragments. It reports a fixed page count and gives
 * each new fragment the same CreateClaimViewModel instance. Position 0 is claim details, position
 * 1 is attachments, and every other position up to Count minus one gets a comments fragment.
 */
using Android.Content;
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;
using Velvivex.Core.ViewModels;

namespace Velvivex.Android.Controls
{
    public class CreateClaimPagerAdapter : FragmentPagerAdapter
    {
        /// <summary>
        /// The pager asks GetItem for positions 0 through 8 from this value.
        /// </summary>
        static int TotalCount = 9;

        CreateClaimViewModel mViewModel;

        public CreateClaimPagerAdapter(FragmentManager fm, CreateClaimViewModel viewModel) : base(fm)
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
                    return new Views.Fragments.ClaimDetailsTabFragment { ViewModel = mViewModel };
                case 1:
                    return new Views.Fragments.ClaimAttachmentFragment { ViewModel = mViewModel };
                // Covers positions 2 and above, so each of them yields a separate comments
                // fragment.
                default:
                    return new Views.Fragments.ClaimCommentsFragment { ViewModel = mViewModel };
            }
        }
    }
}

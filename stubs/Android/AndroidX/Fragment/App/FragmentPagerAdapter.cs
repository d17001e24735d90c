// Stand-in for AndroidX.Fragment.App.FragmentPagerAdapter (Xamarin.AndroidX.Fragment): a page's fragment is
// added to the pager (its container) the first time the page is shown.
using AndroidX.ViewPager.Widget;
using Android.Views;

namespace AndroidX.Fragment.App
{
    public abstract class FragmentPagerAdapter : PagerAdapter
    {
        readonly FragmentManager manager;

        protected FragmentPagerAdapter(FragmentManager fm)
        {
            manager = fm;
        }

        public abstract Fragment GetItem(int position);

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            var tag = "android:switcher:" + container.Id + ":" + position;
            var fragment = manager.FindFragmentByTag(tag);
            if (fragment == null)
            {
                fragment = GetItem(position);
                manager.BeginTransaction().Add(container.Id, fragment, tag).CommitNow();
            }
            return fragment;
        }

        public override View ViewOf(Java.Lang.Object item) => (item as Fragment)?.View;
    }
}

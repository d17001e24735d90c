/*
 * Shows the claim list bound to ClaimListViewModel, runs the view model's search when the
 * keyboard's search action is pressed, and pages in more claims when the user stops scrolling at
 * the bottom. OnScroll records whether the last row is on screen, and OnScrollStateChanged calls
 * LoadMore once the list comes to rest, with isLoading blocking a second load while one is
 * awaited.
 */
using Android.Views;
using Android.OS;
using Android.Widget;
using velvivex.core.ViewModels;
using static Android.Widget.TextView;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V4;
using velvivex.droid.Extensions;

namespace velvivex.droid.Views.Fragments
{
    public class ClaimListFragment : BaseFragment<ClaimListViewModel>, IClaimListView, AbsListView.IOnScrollListener
    {
        int currentFirstVisibleItem;
        int currentVisibleItemCount;
        bool canLoadMore = false;
        bool isLoading = false;

        private void Init(View view)
        {
            var searchEt = view.FindViewById<EditText>(Resource.Id.editText_search);
            searchEt.EditorAction += (object sender, EditorActionEventArgs e) => {
                if (e.ActionId == Android.Views.InputMethods.ImeAction.Search)
                {
                    ViewModel.SearchClickCommand.Execute();
                }
            };

            var listView = view.FindViewById<MvxListView>(Resource.Id.menu_claims);
            listView.SetOnScrollListener(this);
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            this.EnsureBindingContextIsSet(inflater);

            var view = this.BindingInflate(Resource.Layout.fragment_claim_list, null);

            Init(view);

            return view;
        }

        public override void OnDestroy()
        {
            // The fragment keeps its instance, so this runs when it is finally removed, not on
            // every rotation; the view model's messenger registrations are dropped then.
            ViewModel.UnRegisterMessengers();
            base.OnDestroy();
        }

        public void HideKeyboard()
        {
            KeyboardExtensions.HideKeyboardFromWindow(Activity);
        }

        public void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount)
        {
            currentFirstVisibleItem = firstVisibleItem;
            currentVisibleItemCount = visibleItemCount;

            // Determine if the last item is visible.
            if (firstVisibleItem + visibleItemCount == totalItemCount)
            {
                // Example: first 15, visible 5, total 20 gives 20 == 20, so paging is allowed;
                // starting from first 10 with the same counts gives 15 and clears it.
                canLoadMore = true;
            }
            else
            {
                canLoadMore = false;
            }
        }

        public async void OnScrollStateChanged(AbsListView view, ScrollState scrollState)
        {
            // An empty list also meets 0 + 0 == 0 in OnScroll, so the visible-count check keeps an
            // empty list from calling LoadMore.
            if (scrollState == ScrollState.Idle && currentVisibleItemCount > 0 && canLoadMore && !isLoading)
            {
                // Both flags change before the await, so scroll stops during the load are ignored;
                // canLoadMore stays false until OnScroll sees the bottom again.
                isLoading = true;
                canLoadMore = false;

                await ViewModel.LoadMore();

                isLoading = false;
            }
        }
    }
}

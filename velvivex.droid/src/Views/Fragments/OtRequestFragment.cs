/*
 * OtRequest list screen on OtRequestViewModel. It registers itself as the view model's View once
 * the view model is set, sends the keyboard search action to SearchClickCommand, and pages in
 * further items when scrolling ends at the bottom. OnScroll and OnScrollStateChanged share
 * canLoadMore and isLoading, so each arrival at the end triggers only one LoadMore.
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
    public class OtRequestFragment : BaseFragment<OtRequestViewModel>, IOtRequestView, AbsListView.IOnScrollListener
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

            var listView = view.FindViewById<MvxListView>(Resource.Id.menu_ot_requests);
            listView.SetOnScrollListener(this);
        }

        /// <summary>
        /// View is attached here, right after the ViewModel property has been assigned, rather than
        /// in OnCreate.
        /// </summary>
        public override void OnViewModelSet()
        {
            base.OnViewModelSet();

            ViewModel.View = this;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            this.EnsureBindingContextIsSet(inflater);

            var view = this.BindingInflate(Resource.Layout.fragment_ot_requests, null);

            Init(view);

            return view;
        }

        public override void OnDestroy()
        {
            // With a retained instance this runs on final removal, not on rotation, and drops the
            // view model's messenger registrations.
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
                // Example: first 30, visible 6, total 36 gives 36 == 36, so the bottom is reached
                // and paging is allowed.
                canLoadMore = true;
            }
            else
            {
                canLoadMore = false;
            }
        }

        public async void OnScrollStateChanged(AbsListView view, ScrollState scrollState)
        {
            // Requires the list to be at rest; the count check stops an empty list, where 0 + 0 ==
            // 0, from paging.
            if (scrollState == ScrollState.Idle && currentVisibleItemCount > 0 && canLoadMore && !isLoading)
            {
                // Set before the await so further scroll stops are ignored while the page loads;
                // canLoadMore returns only when OnScroll sees the bottom again.
                isLoading = true;
                canLoadMore = false;

                await ViewModel.LoadMore();

                isLoading = false;
            }
        }
    }
}

/*
 * Job list screen on JobViewModel. It registers itself as the view model's View, sends the
 * keyboard search action to SearchClickCommand, and loads further pages from the view model when
 * scrolling stops with the last row visible. The two scroll callbacks share the canLoadMore and
 * isLoading flags, so each arrival at the bottom starts at most one LoadMore at a time.
 */
using Android.Views;
using Android.OS;
using System;
using Android.Gms.Maps;
using MvvmCross.Droid.Support.V4;
using Android.Widget;
using velvivex.core.Services;
using MvvmCross.Platform;
using velvivex.core.ViewModels;
using static Android.Widget.TextView;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Binding.Droid.BindingContext;
using velvivex.core.Models;
using velvivex.droid.Extensions;
using velvivex.droid.Controls;

namespace velvivex.droid.Views.Fragments
{
    public class JobFragment : BaseFragment<JobViewModel>, IJobView, AbsListView.IOnScrollListener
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

            var listView = view.FindViewById<MvxListView>(Resource.Id.menu_jobs);
            listView.SetOnScrollListener(this);
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // ViewModel is read after base.OnCreate; assigning View lets JobViewModel reach this
            // fragment through IJobView.
            ViewModel.View = this;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            this.EnsureBindingContextIsSet(inflater);

            var view = this.BindingInflate(Resource.Layout.fragment_jobs, null);

            Init(view);

            return view;
        }

        public override void OnDestroy()
        {
            // Because the instance is retained, this runs when the fragment is finally removed,
            // not on rotation.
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
                // True only when the last row is on screen: 8 rows shown from index 42 of 50 gives
                // 42 + 8 == 50.
                canLoadMore = true;
            }
            else
            {
                canLoadMore = false;
            }
        }

        public async void OnScrollStateChanged(AbsListView view, ScrollState scrollState)
        {
            // Acts only once the list is at rest; the count check stops an empty list, where 0 + 0
            // == 0, from paging.
            if (scrollState == ScrollState.Idle && currentVisibleItemCount > 0 && canLoadMore && !isLoading)
            {
                isLoading = true;
                // Flags change before the await, so scroll stops during the load cannot start
                // another LoadMore.
                canLoadMore = false;

                await ViewModel.LoadMore();

                // Cleared only after the page has arrived; the next load still needs OnScroll to
                // set canLoadMore again.
                isLoading = false;
            }
        }
    }
}

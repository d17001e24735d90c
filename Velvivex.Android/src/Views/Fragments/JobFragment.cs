/*
 * Shows a job list with a search box and loads more items when the list is scrolled to its end.
 * OnCreate registers the fragment as the view model's view. OnCreateView inflates the layout with
 * bindings and wires the search key and the scroll listener. OnDestroy unregisters the view
 * model's messengers. OnScroll records whether the last row is visible, and OnScrollStateChanged
 * acts on that only once scrolling has stopped.
 */
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Velvivex.Android.Extensions;
using Velvivex.Core.ViewModels;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.ViewModels;

namespace Velvivex.Android.Views.Fragments;

public class JobFragment : BaseFragment<JobViewModel>, IJobView, AbsListView.IOnScrollListener
{
    private int currentFirstVisibleItem;
    private int currentVisibleItemCount;
    private bool canLoadMore;
    /// <summary>
    /// Prevents a second LoadMore from starting while one is still being awaited.
    /// </summary>
    private bool isLoading;

    private void Init(View view)
    {
        var txtSearchBox = (TextView)view.FindViewById<EditText>(Resource.Id.txtSearchBox);
        // Only the Search IME action runs the search command; other editor actions are ignored
        // here.
        txtSearchBox.EditorAction += (sender, e) =>
        {
            if (e.ActionId == ImeAction.Search)
            {
                ViewModel.SearchClickCommand.Execute();
            }
        };
        MvxListView myList = view.FindViewById<MvxListView>(Resource.Id.lvJobs);
        myList.SetOnScrollListener(this);
    }

    public override void OnCreate(Bundle? savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        ViewModel.View = this;
    }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        this.EnsureBindingContextIsSet(inflater);
        var view = this.BindingInflate(Resource.Layout.screen_work_order_job, null);
        Init(view);
        return view;
    }

    public override void OnDestroy()
    {
        ViewModel.UnRegisterMessengers();
        base.OnDestroy();
    }

    public void HideKeyboard()
    {
        this.Activity.HideKeyboardFromWindow();
    }

    public void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount)
    {
        currentFirstVisibleItem = firstVisibleItem;
        currentVisibleItemCount = visibleItemCount;
        // True exactly when the last visible row is the last item. Example: first 10 plus 8
        // visible equals 18 total, so true; with 19 total it is false.
        if (firstVisibleItem + visibleItemCount == totalItemCount)
        {
            canLoadMore = true;
        }
        else
        {
            canLoadMore = false;
        }
    }

    public async void OnScrollStateChanged(AbsListView view, [GeneratedEnum] ScrollState scrollState)
    {
        // Loads only when scrolling has stopped, at least one row is visible, the end was reached
        // and no load is running. An empty list reports zero visible rows, so it never triggers a
        // load.
        if (scrollState == ScrollState.Idle && currentVisibleItemCount > 0 && canLoadMore
            && isLoading == false)
        {
            // Both flags change before the await, so scroll-stop events during the load are
            // ignored until isLoading is cleared.
            isLoading = true;
            canLoadMore = false;
            await ViewModel.LoadMore();
            isLoading = false;
        }
    }
}

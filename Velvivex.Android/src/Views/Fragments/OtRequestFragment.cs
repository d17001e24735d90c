/*
 * Shows a searchable list (lvOTRequests) and loads more items when it is scrolled to its end. The
 * fragment becomes the view model's view in OnViewModelSet. OnCreateView inflates the layout with
 * bindings and wires the search key and the scroll listener. OnDestroy unregisters the view
 * model's messengers. OnScroll records whether the last row is visible, and OnScrollStateChanged
 * starts one LoadMore when scrolling stops there.
 */
using Android.OS;
using Android.Runtime;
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

public class OtRequestFragment : BaseFragment<OtRequestViewModel>, IOtRequestView, AbsListView.IOnScrollListener
{
    private int currentFirstVisibleItem;
    private int currentVisibleItemCount;
    private bool canLoadMore;
    /// <summary>
    /// Blocks a new LoadMore while the previous one is still awaited.
    /// </summary>
    private bool isLoading;

    private void Init(View view)
    {
        var txtSearchBox = (TextView)view.FindViewById<EditText>(Resource.Id.txtSearchBox);
        // Only the Search IME action runs the search command.
        txtSearchBox.EditorAction += (sender, e) =>
        {
            if (e.ActionId == ImeAction.Search)
            {
                ViewModel.SearchClickCommand.Execute();
            }
        };
        MvxListView myList = view.FindViewById<MvxListView>(Resource.Id.lvOTRequests);
        myList.SetOnScrollListener(this);
    }

    public override void OnViewModelSet()
    {
        base.OnViewModelSet();
        // The view is registered as soon as the view model is attached, before OnCreateView runs.
        ViewModel.View = this;
    }

    public override void OnCreate(Bundle? savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
    }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        this.EnsureBindingContextIsSet(inflater);
        var view = this.BindingInflate(Resource.Layout.screen_work_order_ot_request, null);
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

        // Example: first 5 and 10 visible with 15 total gives true; with 16 total it gives false.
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
        // All four conditions are needed: scrolling has stopped, at least one row is visible, the
        // end was reached and no load is running. An empty list therefore never loads.
        if (scrollState == ScrollState.Idle && currentVisibleItemCount > 0 && canLoadMore
            && isLoading == false)
        {
            // Flags change before the await, so stop events that arrive during the load are
            // ignored.
            isLoading = true;
            canLoadMore = false;
            await ViewModel.LoadMore();
            isLoading = false;
        }
    }
}

/*
 * Activity bound to SearchViewModel. It inflates its layout, registers itself as the view model's
 * View and runs the view model's search command when the keyboard's search action is pressed in
 * the search field. It also lets the view model hide the soft keyboard.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using velvivex.core.Models.Results;
using velvivex.core.ViewModels;
using velvivex.droid.Models;
using BelmeTra.Droid;
using HockeyApp.Android;
using Android.Content;
using velvivex.droid.Extensions;
using Android.Views;

namespace velvivex.droid.Views
{
    [Activity(
        Theme = "@style/AppTheme",
        LaunchMode = Android.Content.PM.LaunchMode.SingleTask,
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait,
        WindowSoftInputMode = SoftInput.StateHidden)]
    public class SearchView : BaseView<SearchViewModel>, ISearchView
    {
        public void Init()
        {
            var etSearch = FindViewById<EditText>(Resource.Id.etSearch);
            etSearch.EditorAction += (sender, e) =>
            {
                // Only the IME Search action starts a search; other editor actions, such as Done
                // or Next, do nothing here.
                if (e.ActionId == Android.Views.InputMethods.ImeAction.Search)
                {
                    ViewModel.SearchClickCommand.Execute();
                }
            };
        }

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            SetContentView(Resource.Layout.SearchView);
            ViewModel.View = this;
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Init();
        }

        public void HideKeyboard()
        {
            this.HideKeyboardFromWindow();
        }
    }
}

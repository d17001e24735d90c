/*
 * Runs the search screen. It registers itself as the view model's ISearchView so the view model
 * can hide the keyboard, and it maps the keyboard's Search key to the view model's search command.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Velvivex.Android.Extensions;
using Velvivex.Core.ViewModels;

namespace Velvivex.Android.Views
{
    [Activity(Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.SensorPortrait, WindowSoftInputMode = SoftInput.StateHidden, LaunchMode = LaunchMode.SingleTop)]
    public class SearchView : BaseView<SearchViewModel>, ISearchView
    {
        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            SetContentView(Resource.Layout.search_view);
            // Gives the view model a way to call HideKeyboard on this activity.
            ViewModel.View = this;
        }
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Init();
        }
        public void Init()
        {
            EditText edtSearch = FindViewById<EditText>(Resource.Id.search_view_text); ;
            edtSearch.EditorAction += (sender, e) =>
            {
                switch (e.ActionId)
                {
                    // Only the Search IME action runs the command; other editor actions are
                    // ignored.
                    case global::Android.Views.InputMethods.ImeAction.Search:
                        ViewModel.SearchClickCommand.Execute();
                        break;
                }
            };
        }

        public void HideKeyboard()
        {
            this.HideKeyboardFromWindow();
        }
    }
}

/*
 * Activity bound to SplashViewModel that only inflates the splash layout; Init is empty, and
 * unlike the other views it does not register itself with its view model.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using velvivex.core.ViewModels;
using Android.Graphics;
using Android.Util;
using Refractored.Controls;
using BelmeTra.Droid;
using HockeyApp.Android;
using Android.Content;
using Android.Views;

namespace velvivex.droid.Views
{
    [Activity(
        Theme = "@style/BackgroundAppTheme",
        LaunchMode = Android.Content.PM.LaunchMode.SingleTask,
        NoHistory = true,
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait,
        WindowSoftInputMode = SoftInput.StateHidden)]
    public class SplashView : BaseView<SplashViewModel>
    {
        public void Init()
        {
        }

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            SetContentView(Resource.Layout.SplashView);
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Init();
        }
    }
}

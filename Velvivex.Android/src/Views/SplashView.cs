/*
 * Shows the splash layout with a background theme; NoHistory keeps it out of the back stack once
 * another screen opens.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Velvivex.Core.ViewModels;

namespace Velvivex.Android.Views
{
    [Activity(Theme = "@style/BackgroundAppTheme", ScreenOrientation = ScreenOrientation.SensorPortrait, WindowSoftInputMode = SoftInput.StateHidden, LaunchMode = LaunchMode.SingleTop, NoHistory = true)]
    public class SplashView : BaseView<SplashViewModel>
    {
        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            // Content comes only from the splash layout; Init adds no behaviour.
            SetContentView(Resource.Layout.splash_view);
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Init();
        }

        public void Init()
        {
        }
    }
}

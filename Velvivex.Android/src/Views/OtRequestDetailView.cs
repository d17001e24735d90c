/*
 * Shows the overtime request detail layout for its view model; Init is an empty hook called after
 * creation.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Velvivex.Core.ViewModels;
namespace Velvivex.Android.Views
{
    [Activity(Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.SensorPortrait, WindowSoftInputMode = SoftInput.StateHidden, LaunchMode = LaunchMode.SingleTop)]
    public class OtRequestDetailView : BaseView<OtRequestDetailViewModel>
    {
        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            // The layout is set during the view-model hookup, so all content comes from bindings
            // in that layout.
            SetContentView(Resource.Layout.ot_request_details_view);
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

/*
 * Shows the OT request detail screen; the activity sets the OTRequestDetailView layout when its
 * view model is attached, and Init, called from OnCreate, does nothing.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using velvivex.core.ViewModels;
using Android.Views.InputMethods;

namespace velvivex.droid.Views
{
	[Activity(Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.SensorPortrait, WindowSoftInputMode = SoftInput.StateHidden, LaunchMode = Android.Content.PM.LaunchMode.SingleTop)]
	public class OtRequestDetailView : BaseView<OtRequestDetailViewModel>
	{
		public void Init()
		{
		}

		protected override void OnViewModelSet()
		{
			base.OnViewModelSet();
			SetContentView(Resource.Layout.OTRequestDetailView);
		}

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			Init();
		}
	}
}

/*
 * Shows the forgot-password screen: the send button gets the pressed-state filter, and the
 * keyboard's Send action on the email field runs SendClickCommand and then hides the keyboard.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using velvivex.core.ViewModels;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Support.V7.AppCompat;
using Android.Support.V7.Widget;
using Android.Widget;
using Android.Animation;
using Android.Text.Method;
using velvivex.droid.Extensions;
using Android.Graphics;
using Android.Text;
using Android.Views.InputMethods;

namespace velvivex.droid.Views
{
	[Activity(Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.SensorPortrait, WindowSoftInputMode = SoftInput.StateVisible, LaunchMode = Android.Content.PM.LaunchMode.SingleTop)]
	public class ForgetPasswordView : BaseView<ForgetPasswordViewModel>
	{
		EditText etEmail;
		ViewGroup btnSend;

		public void Init()
		{
			etEmail = FindViewById<EditText>(Resource.Id.etEmail);
			btnSend = FindViewById<ViewGroup>(Resource.Id.btnSend);

			btnSend.SetButtonEffectByFilter("#66000000");

			// Only the Send action triggers the command, and the command runs before the keyboard
			// is hidden.
			etEmail.EditorAction += delegate (object sender, TextView.EditorActionEventArgs e)
			{
				if (e.ActionId == ImeAction.Send)
				{
					ViewModel.SendClickCommand.Execute(null);
					this.HideKeyboardFromWindow();
				}
			};

		}

		/// <summary>
		/// Sets the layout that Init's FindViewById calls depend on.
		/// </summary>
		protected override void OnViewModelSet()
		{
			base.OnViewModelSet();
			SetContentView(Resource.Layout.ForgetPasswordView);
		}

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			Init();
		}
	}
}

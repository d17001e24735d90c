/*
 * Shows the login screen and reacts to two inputs. Toggling IsShowPassword switches the password
 * field between visible and masked text, and the keyboard's Done action runs LoginClickCommand.
 * HideKeyboard is public so code holding this view can close the keyboard.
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
	[Activity(Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.SensorPortrait, WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateVisible, LaunchMode = Android.Content.PM.LaunchMode.SingleTop)]
	public class LoginView : BaseView<LoginViewModel>, ILoginView
	{
		EditText etPassword;
		ViewGroup btnLogin;

		public void Init()
		{
			etPassword = FindViewById<EditText>(Resource.Id.etPassword);
			btnLogin = FindViewById<ViewGroup>(Resource.Id.btnLogin);

			// Loaded once here and applied again after each input-type change.
			var regularTf = Typeface.CreateFromAsset(Assets, "fonts/SFUIText-Regular.ttf");
			btnLogin.SetButtonEffectByFilter("#66000000");

			ViewModel.PropertyChanged += delegate (object sender, System.ComponentModel.PropertyChangedEventArgs e)
			{
				if (e.PropertyName == "IsShowPassword")
				{
					// Changing InputType can reset the cursor and the typeface, so the cursor is
					// moved to the end of the password and the regular font is set again.
					etPassword.InputType = (ViewModel.IsShowPassword ? InputTypes.TextVariationVisiblePassword : InputTypes.TextVariationPassword) | InputTypes.ClassText;
					etPassword.SetSelection(ViewModel.Password.Length);
					etPassword.SetTypeface(regularTf, TypefaceStyle.Normal);
				}
			};

			etPassword.EditorAction += delegate (object sender, TextView.EditorActionEventArgs e)
			{
				if (e.ActionId == ImeAction.Done)
				{
					ViewModel.LoginClickCommand.Execute(null);
				}
			};
		}

		public void HideKeyboard()
		{
			this.HideKeyboardFromWindow();
		}

		protected override void OnViewModelSet()
		{
			base.OnViewModelSet();
			SetContentView(Resource.Layout.LoginView);
			// Registered after the layout is set, giving the view model this view and its
			// HideKeyboard method.
			ViewModel.View = this;
		}

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			Init();
		}
	}
}

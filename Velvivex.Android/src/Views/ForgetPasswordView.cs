/*
 * Portrait MvvmCross screen for a password reset that opens with the soft keyboard shown for the
 * email field. Pressing the keyboard's Send action runs the view model's send command and hides
 * the keyboard. OnViewModelSet inflates the layout during base.OnCreate, so Init can find the
 * email field and send button afterwards.
 */
using Android.App;
using Android.Widget;
using MvvmCross.ViewModels;
using Velvivex.Core.ViewModels;
using MvvmCross.Platforms.Android.Views;
using Android.Content.PM;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using Android.Views.InputMethods;
using Velvivex.Android.Extensions;

namespace Velvivex.Android.Views
{
    [Activity(Theme = "@style/AppTheme", LaunchMode = LaunchMode.SingleTop, 
        ScreenOrientation = ScreenOrientation.SensorPortrait, WindowSoftInputMode = SoftInput.StateVisible)]
    public class ForgetPasswordView : BaseView<ForgetPasswordViewModel>
    {
        private EditText etEmail;
        private global::Android.Views.ViewGroup btnSend;
        public void Init()
        {
            etEmail = FindViewById<EditText>(Resource.Id.etEmail);
            btnSend = FindViewById<global::Android.Views.ViewGroup>(Resource.Id.btnSend);
            // Gives the send button the same SetButtonEffectByFilter treatment as the save buttons
            // on the filter screens.
            btnSend.SetButtonEffectByFilter();
            etEmail.EditorAction += (sender, e) =>
            {
                // Only the Send action triggers sending; other editor actions are ignored here.
                if (e.ActionId == ImeAction.Send)
                {
                    // The command runs before the keyboard is hidden.
                    ViewModel.SendClickCommand.Execute();
                    KeyboardExtensions.HideKeyboardFromWindow(this);
                }
            };
        }
        /// <summary>
        /// Unlike the filter screens, this screen does not set ViewModel.View; it only inflates the
        /// layout.
        /// </summary>
        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
			SetContentView(Resource.Layout.activity_forgot_password); 
		}

		protected override void OnCreate(global::Android.OS.Bundle bundle)
		{
            base.OnCreate(bundle);
            Init();
		}
	}
}

/*
 * Handles the change-password screen. After OnViewModelSet sets the layout, Init gives the send
 * button a press effect. It also makes the keyboard's Send action on the retype field run the view
 * model's send command and then hide the keyboard.
 */
using Android.App;
using Android.Widget;
using velvivex.core.ViewModels;
using velvivex.droid.Extensions;

namespace velvivex.droid.Views
{
    [Activity(Theme = "@style/AppTheme", LaunchMode = Android.Content.PM.LaunchMode.SingleTop, WindowSoftInputMode = Android.Views.SoftInput.StateVisible, ScreenOrientation = Android.Content.PM.ScreenOrientation.SensorPortrait)]
    public class ChangePasswordView : BaseView<ChangePasswordViewModel>
    {
        #region FindView
        private EditText etRetypePassword;
        private Android.Views.ViewGroup btnSend;
        #endregion
        #region Init
        public void Init()
        {
            etRetypePassword = FindViewById<EditText>(Resource.Id.etRetypePassword);
            btnSend = FindViewById<Android.Views.ViewGroup>(Resource.Id.btnSend);

            btnSend.SetButtonEffectByFilter("#66000000");

            // Only the Send IME action triggers the command; other editor actions on this field
            // are ignored by this handler.
            etRetypePassword.EditorAction += (sender, e) =>
            {
                if (e.ActionId == Android.Views.InputMethods.ImeAction.Send)
                {
                    ViewModel.SendClickCommand.Execute();
                    // The keyboard is hidden after Execute returns, whatever the command's
                    // outcome.
                    KeyboardExtensions.HideKeyboardFromWindow(this);
                }
            };
        }
        #endregion
        #region StateProcessObrirvation
        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            SetContentView(Resource.Layout.view_change_password);
        }

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            Init();
        }
        #endregion
    }
}

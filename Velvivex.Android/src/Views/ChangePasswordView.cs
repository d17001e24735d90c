/*
 * A change-password screen where pressing Send on the retype field runs the view model's send
 * command and then closes the keyboard. The layout is set in OnViewModelSet, so the view lookups
 * in Init must come after base.OnCreate.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Velvivex.Android.Extensions;
using Velvivex.Core.ViewModels;

namespace Velvivex.Android.Views
{
    [Activity(Theme = "@style/AppTheme", LaunchMode = LaunchMode.SingleTop, ScreenOrientation = ScreenOrientation.SensorPortrait, WindowSoftInputMode = SoftInput.StateVisible)]
    public class ChangePasswordView : BaseView<ChangePasswordViewModel>
    {
        EditText etRetypePassword;
        ViewGroup btnSend;

        public void Init()
        {
            etRetypePassword = FindViewById<EditText>(Resource.Id.etRetypePassword);
            btnSend = FindViewById<ViewGroup>(Resource.Id.btnSend);

            btnSend.SetButtonEffectByFilter();

            // IME actions other than Send are ignored. For Send, the command runs first and the
            // keyboard is hidden afterwards.
            etRetypePassword.EditorAction += (sender, e) =>
            {
                if (e.ActionId == ImeAction.Send)
                {
                    ViewModel.SendClickCommand.Execute();

                    this.HideKeyboardFromWindow();
                }
            };
        }


        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();

            SetContentView(Resource.Layout.action_change_password);
        }

        /// <summary>
        /// base.OnCreate comes first: the layout must already be set before Init looks views up by
        /// id.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            Init();
        }
    }
}

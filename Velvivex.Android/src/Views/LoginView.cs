/*
 * Handles the login screen and the sign-in callback. The activity is exported with a browsable
 * filter, so a redirect to the callback path reopens it, and OnNewIntent passes the code and state
 * query values to the view model. Init wires the password field: a show/hide flag from the view
 * model switches its input type, and the Done key triggers login.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Velvivex.Android.Extensions;
using Velvivex.Core.ViewModels;
using LinearGradient = Android.Graphics.LinearGradient;
using Color = Android.Graphics.Color;
using Java.Util;
using Android.Views;

namespace Velvivex.Android.Views
{
    /// <summary>
    /// With SingleTop, a callback intent that arrives while this activity is already on top of its
    /// task is delivered to OnNewIntent on the existing instance.
    /// </summary>
    [Activity(Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.SensorPortrait, WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateVisible, LaunchMode = LaunchMode.SingleTop, Exported = true)]
    [IntentFilter(new[] { Intent.ActionView }, Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable }, DataScheme = "com.ixterio.simplicity.velvivex.live", DataPathPrefix = "/auth/callback")]
    public class LoginView : BaseView<LoginViewModel>, ILoginView
    {
        EditText etPassword;
        ViewGroup btnLogin;

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            SetContentView(Resource.Layout.login_view);
            // The view model holds this activity as its ILoginView so that it can call
            // HideKeyboard.
            ViewModel.View = this;
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            this.Init();
        }

        protected override async void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            // Either value is null when the intent has no data or lacks that query parameter, and
            // it is passed on as null.
            var object_id = intent.Data?.GetQueryParameter("code");
            var name = intent.Data?.GetQueryParameter("state");
            if (ViewModel != null)
            {
                await ViewModel.HandleOidcCallbackAsync(object_id, name);
            }
        }

        public void Init()
        {
            // Get references to UI elements from the XML
            etPassword = FindViewById<EditText>(Resource.Id.login_password_text);
            btnLogin = FindViewById<ViewGroup>(Resource.Id.login_button_login);
            // Load the SF UI regular font
            global::Android.Graphics.Typeface regularTf = global::Android.Graphics.Typeface.CreateFromAsset(Assets, "fonts/SFUIText-Regular.ttf");
            // Gives the login button a pressed-state colour filter through the shared extension.
            btnLogin.SetButtonEffectByFilter("#66000000");
            // Handle changes to ViewModel properties
            ViewModel.PropertyChanged += (sender, e) =>
            {
                switch (e.PropertyName)
                {
                    case nameof(ViewModel.IsShowPassword):
                        // Switches between a visible and a masked password input type while
                        // keeping the text class.
                        etPassword.InputType = ViewModel.IsShowPassword
                            ? global::Android.Text.InputTypes.ClassText | global::Android.Text.InputTypes.TextVariationVisiblePassword
                            : global::Android.Text.InputTypes.ClassText | global::Android.Text.InputTypes.TextVariationPassword;

                        // Ensure cursor stays at the end and apply SF UI regular font
                        etPassword.SetSelection(ViewModel.Password.Length);
                        // The font is applied again after every input-type change, using the
                        // typeface loaded once in Init and captured by this handler.
                        etPassword.SetTypeface(regularTf, global::Android.Graphics.TypefaceStyle.Normal);
                        break;
                }
            };

            etPassword.EditorAction += (sender, e) =>
            {
                // Only the Done action starts login; every other editor action is ignored.
                switch (e.ActionId)
                {
                    case global::Android.Views.InputMethods.ImeAction.Done:
                        ViewModel.LoginClickCommand.Execute();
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

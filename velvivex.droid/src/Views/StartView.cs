/*
 * Gates app start on fine location permission. If it is already granted, SplashView starts at
 * once; otherwise the system prompt is shown and the answer is handled in
 * OnRequestPermissionsResult. A grant leads to SplashView, while a denial or an interrupted prompt
 * opens this app's page in system settings.
 */
using System;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Widget;
using velvivex.core;
using velvivex.core.ViewModels;
using velvivex.droid.Controls;
using MvvmCross.Binding.BindingContext;

namespace velvivex.droid.Views
{
    /// <summary>
    /// Launcher entry point. This screen finishes itself once it navigates away, so Back never
    /// returns to the permission gate.
    /// </summary>
    [Activity(Theme = "@style/BackgroundAppTheme", LaunchMode = LaunchMode.SingleTop, ScreenOrientation = ScreenOrientation.SensorPortrait, MainLauncher = true, NoHistory = false, WindowSoftInputMode = SoftInput.StateHidden)]
    public class StartView : BaseView<StartViewModel>
    {
        /// <summary>
        /// Request code linking the prompt in OnCreate to its result; results with other codes are
        /// ignored.
        /// </summary>
        public const int MY_PERMISSIONS_REQUEST_LOCATION = 11;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.activity_start);

            // Application.Context is used both for the check and for the intents that follow.
            if (ContextCompat.CheckSelfPermission(Application.Context, Manifest.Permission.AccessFineLocation) != Android.Content.PM.Permission.Granted)
            {
                ActivityCompat.RequestPermissions(this, new string[] { Manifest.Permission.AccessFineLocation }, MY_PERMISSIONS_REQUEST_LOCATION);
            }
            else
            {
                Intent intent = new Intent(Application.Context, typeof(SplashView));
                StartActivity(intent);
                Finish();
            }
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            if (requestCode == MY_PERMISSIONS_REQUEST_LOCATION)
            {
                // An empty grantResults array, as when the prompt is interrupted, counts the same
                // as a denial.
                if (grantResults.Length > 0 && grantResults[0] == Android.Content.PM.Permission.Granted)
                {
                    Intent intent = new Intent(Application.Context, typeof(SplashView));
                    StartActivity(intent);
                    Finish();
                }
                else
                {
                    //Open the specific App Info page:
                    Intent intent = new Intent(Android.Provider.Settings.ActionApplicationDetailsSettings);
                    // The package: URI points the settings screen at this app so location can be
                    // granted by hand; the activity then finishes, so returning from settings does
                    // not resume this screen.
                    intent.SetData(Android.Net.Uri.Parse("package:" + Application.Context.PackageName));
                    StartActivity(intent);
                    Finish();
                }
            }
        }
    }
}

/*
 * A launcher activity that gates entry on the fine location permission. If the permission is
 * already granted, it opens SplashView and finishes at once; otherwise it asks for it and decides
 * in the result callback. A grant leads to SplashView. A denial or a cancelled dialog opens the
 * app's system settings page and finishes this activity.
 */
using System;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;

using Velvivex.Core;
using Velvivex.Core.Enums;
using Velvivex.Core.Helpers;
using Velvivex.Core.Models;
using Velvivex.Core.ViewModels;

using MvvmCross;
using MvvmCross.Platforms.Android.Views;

using Android.Content;

namespace Velvivex.Android.Views
{
    /// <summary>
    /// This activity finishes itself once SplashView starts, so Back from the app never returns to
    /// the permission check.
    /// </summary>
    [Activity(Theme = "@style/BackgroundAppTheme", NoHistory = false, MainLauncher = true, ScreenOrientation = ScreenOrientation.SensorPortrait, WindowSoftInputMode = SoftInput.StateHidden, LaunchMode = LaunchMode.SingleTop)]
    public class StartView : BaseView<StartViewModel>
    {
        /// <summary>
        /// The request code passed to RequestPermissions and matched in OnRequestPermissionsResult;
        /// any other code is ignored there.
        /// </summary>
        public const int MY_PERMISSIONS_REQUEST_LOCATION = 11;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.view_start);

            if (AndroidX.Core.Content.ContextCompat.CheckSelfPermission(Application.Context, global::Android.Manifest.Permission.AccessFineLocation)
                != Permission.Granted)
            {
                // The activity stays on view_start until the result callback runs.
                AndroidX.Core.App.ActivityCompat.RequestPermissions(this,
                    new String[] { global::Android.Manifest.Permission.AccessFineLocation }, MY_PERMISSIONS_REQUEST_LOCATION);
            }
            else
            {
                Intent intent = new Intent(Application.Context, typeof(SplashView));
                StartActivity(intent);
                Finish();
            }
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [global::Android.Runtime.GeneratedEnum] Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            switch (requestCode)
            {
                // Only location was requested, so index 0 holds its result. An empty array takes
                // the else branch, the same as a denial.
                case MY_PERMISSIONS_REQUEST_LOCATION:
                    {
                        // If request is cancelled, the result arrays are empty.
                        if (grantResults.Length > 0
                            && grantResults[0] == Permission.Granted)
                        {
                            Intent intent = new Intent(Application.Context, typeof(SplashView));
                            StartActivity(intent);
                            Finish();
                        }
                        else
                        {
                            // Opens this app's details page in system settings through a package:
                            // URI, then finishes this activity.
                            StartActivity(new Intent(global::Android.Provider.Settings.ActionApplicationDetailsSettings, global::Android.Net.Uri.Parse("package:" + Application.Context.PackageName)));
                            Finish();
                        }
                        return;
                    }
            }
        }
    }
}

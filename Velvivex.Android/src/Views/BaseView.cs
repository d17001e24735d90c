/*
 * Every screen built on this base keeps the shared IDroidService's CurrentContext pointing at the
 * activity in front. It sets it on create, restart and resume, and clears it on destroy. Each
 * screen also gets custom enter and exit animations and keeps the screen from sleeping while it is
 * shown.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Serilog;
using Serilog.Core;
using Velvivex.Android.Services;
using Velvivex.Core.Models;
using Velvivex.Core.ViewModels;
using MvvmCross;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Views;

namespace Velvivex.Android.Views
{
    public class BaseView<T> : MvxActivity<T> where T : BaseViewModel
    {
        protected override void OnCreate(Bundle bundle)
        {
            // The enter animation is set before base.OnCreate so it applies to this activity's own
            // opening transition.
            OverridePendingTransition(Resource.Animation.fadein, Resource.Animation.slideout_bottom);
            base.OnCreate(bundle);

            Window.AddFlags(WindowManagerFlags.KeepScreenOn);

            Mvx.IoCProvider.Resolve<IDroidService>().CurrentContext = this;
        }

        protected override void OnRestart()
        {
            base.OnRestart();

            Mvx.IoCProvider.Resolve<IDroidService>().CurrentContext = this;
        }

        protected override void OnResume()
        {
            base.OnResume();

            Mvx.IoCProvider.Resolve<IDroidService>().CurrentContext = this;
        }

        protected override void OnPause()
        {
            base.OnPause();

            // Runs after base.OnPause so the leaving transition uses the reverse pair of
            // animations.
            OverridePendingTransition(Resource.Animation.fadein_stop, Resource.Animation.slideout_bottom_backward);
        }

        protected override void OnDestroy()
        {
            var currentContext = Mvx.IoCProvider.Resolve<IDroidService>().CurrentContext;

            // The check compares class types, not instances, so any activity of the same class
            // being destroyed clears the shared context.
            if (currentContext != null && currentContext.GetType() == GetType())
            {
                Mvx.IoCProvider.Resolve<IDroidService>().CurrentContext = null;
            }

            base.OnDestroy();
        }
    }
}

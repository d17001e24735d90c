/*
 * MvvmCross application setup: initialization registers SplashViewModel as the start screen, and
 * plugin loading adds Plugin after the framework's base plugins have loaded.
 */
using Velvivex.Core.ViewModels;
using MvvmCross.Plugin;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace Velvivex.Core
{
    public class App : MvxApplication
    {
        public App()
        {
        }

        public override void Initialize()
        {
            RegisterAppStart<SplashViewModel>();
        }

        public override void LoadPlugins(IMvxPluginManager pluginManager)
        {
            base.LoadPlugins(pluginManager);
            pluginManager.EnsurePluginLoaded<Plugin>();
        }
    }
}

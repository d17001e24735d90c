/*
 * Declares two empty MvxPluginBootstrapAction subclasses, one for the Messenger and one for the
 * Json PluginLoader.
 */
using MvvmCross.Platform.Plugins;

namespace velvivex.droid.Bootstrap
{
    public class MessengerPluginBootstrap : MvxPluginBootstrapAction<MvvmCross.Plugins.Messenger.PluginLoader>
    {
    }

    public class JsonPluginBootstrap : MvxPluginBootstrapAction<MvvmCross.Plugins.Json.PluginLoader>
    {
    }
}

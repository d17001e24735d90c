/*
 * Lets the login screen hide the keyboard through its platform view, the one member this interface
 * declares.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.Platform;
using MvvmCross.Plugins.Messenger;
using velvivex.core.Services;
using MvvmCross.Core.Navigation;
using velvivex.core.Navigation;
using Plugin.Settings;
using Newtonsoft.Json;
using velvivex.core.Models;
using velvivex.core.Helpers;

namespace velvivex.core.ViewModels
{
    public interface ILoginView
    {
        void HideKeyboard();
    }
}

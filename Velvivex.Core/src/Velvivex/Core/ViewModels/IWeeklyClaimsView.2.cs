/*
 * Lets the weekly claims list hide the keyboard through its view, the only member declared.
 */
using velvivex.core.Containers;
using velvivex.core.Enums;
using velvivex.core.Helpers;
using velvivex.core.Models;
using velvivex.core.Services;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.Platform;
using MvvmCross.Plugins.Messenger;

namespace velvivex.core.ViewModels
{
    public interface IWeeklyClaimsView
    {
        void HideKeyboard();
    }
}

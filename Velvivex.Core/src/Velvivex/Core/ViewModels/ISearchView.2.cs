/*
 * Search screen view contract with one member, used to hide the keyboard from view-model code.
 */
using velvivex.core.Models;
using MvvmCross.Platform;
using MvvmCross.Platform.Platform;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Core.ViewModels;
using velvivex.core.Services;
using velvivex.core.Navigation;
using System.Net.Http;
using velvivex.core.Helpers;
using velvivex.core.Enums;
using Debugger = System.Diagnostics.Debug;
using velvivex.core.Messengers;

namespace velvivex.core.ViewModels
{
    public interface ISearchView
    {
        void HideKeyboard();
    }
}

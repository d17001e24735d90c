/*
 * Lets the job list dismiss the keyboard through its view, the single hook this interface
 * declares.
 */
using velvivex.core.Models;
using velvivex.core.Services;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using System.Net.Http;
using velvivex.core.Enums;
using MvvmCross.Platform.Platform;
using velvivex.core.Helpers;
using Debugger = System.Diagnostics.Debug;
using MvvmCross.Core.ViewModels;

namespace velvivex.core.ViewModels
{
    public interface IJobView
    {
        void HideKeyboard();
    }
}

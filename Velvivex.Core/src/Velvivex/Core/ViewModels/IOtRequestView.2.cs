/*
 * Lets the OT request list hide the on-screen keyboard, the only operation it requires from the
 * platform view.
 */
using velvivex.core.Models;
using velvivex.core.Services;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using System.Net.Http;
using velvivex.core.Enums;
using MvvmCross.Platform.Platform;
using velvivex.core.Helpers;
using Plugin.Settings;
using Newtonsoft.Json;
using Debugger = System.Diagnostics.Debug;
using MvvmCross.Core.ViewModels;
using System.Diagnostics;

namespace velvivex.core.ViewModels
{
    public interface IOtRequestView
    {
        void HideKeyboard();
    }
}

/*
 * Declares the main screen's view hooks for the side menu and a route-selection popup whose cancel
 * action the caller supplies, plus the five menu entries.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using velvivex.core.Services;
using velvivex.core.Helpers;
using velvivex.core.Messengers;
using velvivex.core.Containers;
using System;
using velvivex.core.Navigation;
using MvvmCross.Platform.Platform;
using Plugin.Settings;
using Newtonsoft.Json;
using velvivex.core.Models;
using System.Net.Http;
using velvivex.core.Enums;

namespace velvivex.core.ViewModels
{
    public interface IMainView
    {
        void ShowMenu();

        void HideMenu();

        void ShowSelectRoutePopup(Action cancelAction);

        void HideSelectRoutePopup();
    }

    public enum MenuItem
    {
        Map,
        Claim,
        Job,
        AvailableJob,
        OtRequest
    }
}

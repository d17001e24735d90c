/*
 * Menu show and hide, plus a route-selection popup whose show call takes a cancel callback.
 */
using System;

namespace Velvivex.Core.ViewModels
{
    public interface IMainView
    {
        void ShowMenu();
        void HideMenu();
        void ShowSelectRoutePopup(Action cancelAction);
        void HideSelectRoutePopup();
    }
}

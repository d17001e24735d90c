/*
 * Map screen hooks: show or hide the technician details popup, and move the map to a latitude and
 * longitude.
 */
using velvivex.core.Models;
using velvivex.core.Services;
using velvivex.core.Helpers;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;

namespace velvivex.core.ViewModels
{
    public interface IMapView
    {

        void ShowTechnicianDetailsPopup();

        void HideTechnicianDetailsPopup();

        void MoveTo(double lat, double lng);
    }
}

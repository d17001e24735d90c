/*
 * Map hooks: a technician details popup pair and moving the map to a given latitude and longitude.
 */
namespace Velvivex.Core.ViewModels
{
    public interface IMapView
    {
        void ShowTechnicianDetailsPopup();
        void HideTechnicianDetailsPopup();
        void MoveTo(double lat, double lng);
    }
}

/*
 * Declares device operations the shared code calls without knowing the platform. They cover device
 * identity and push token, a network indicator, mail, web and phone launchers, resource and
 * download paths, picture display, and permission checks.
 */
using System.Threading.Tasks;

namespace Velvivex.Core.Services
{
    public interface IPlatformService
    {
        OS OS { get; }
        string GetDeviceUDID();
        void ShowNetworkIndicator();
        void HideNetworkIndicator();
        void SendEmail(string recipients, string subject);
        void OpenWeb(string url);
        void MakeCall(string number);
        string GetResourcePath(string resourceName);
        string GetDownloadPath();
        void ShowPicture(string photoPath, string contentType);
        /// <summary>
        /// Only photo access has a request method; for location there is a synchronous detector and
        /// a jump to settings instead.
        /// </summary>
        Task<bool> HasLocationAccessGrantedAsync();
        Task<bool> HasReadWritePhotoAccessGrantedAsync();
        Task<bool> RequestReadWritePhotoAccessAsync();
        bool DetectLocationService();
        void GoToLocationSettings();
        string GetPushToken();
    }

    /// <summary>
    /// Two platform values, reported through the OS property.
    /// </summary>
    public enum OS
    {
        Droid,
        Touch
    }
}

/*
 * Wraps device features the core cannot reach directly: device id, network indicator, email,
 * browser, calls, file paths, picture viewing, location settings and the push token.
 */
using velvivex.core.Helpers;

namespace velvivex.core.Services
{
    public interface IPlatformService
    {
        OS OS { get; }

        string GetDeviceUDID();

        void ShowNetworkIndicator();

        void HideNetworkIndicator();

        //function for features native device
        void SendEmail(string recipients, string subject);
        void OpenWeb(string url);
        void MakeCall(string number);
        string GetResourcePath(string resourceName);
        string GetDowloadPath();
        void ShowPicture(string photoPath, string contentType);

        bool DetectLocationService();

        void GoToLocationSettings();

        string GetPushToken();
    }
}

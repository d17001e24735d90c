using System;
using System.IO;
using Device;

namespace Velvivex.Tests
{
    /// <summary>
    /// The app started from its launcher on the device stand-in, in-process, against the test
    /// server, with a data folder of its own (removed at the end).
    /// </summary>
    public sealed class AppOnDevice : IDisposable
    {
        readonly string dataDir = Path.Combine(Path.GetTempPath(), "velvivex-test-" + Guid.NewGuid().ToString("N"));
        readonly DeviceHarness device;

        public AppOnDevice()
        {
            device = new DeviceHarness(dataDir);
        }

        public string Screen => device.Screen;

        // The device's data folder (preferences, tokens, files).
        public string DataDir => dataDir;

        // Carries out the device commands in order and gives the screen after the last one.
        public string Send(params string[] commands)
        {
            foreach (var command in commands)
                device.Send(command);
            return device.Screen;
        }

        // From the launcher: grants location, types the user name and password, taps Log in; gives the screen reached.
        public string LogIn(string user, string password) =>
            Send("perm grant", "type login_user_text " + user, "type login_password_text " + password, "tap login_button_login");

        // Ends the app's process and starts it again on the same data folder.
        public string Restart()
        {
            device.Restart();
            return device.Screen;
        }

        public void Dispose()
        {
            device.Dispose();
            if (Directory.Exists(dataDir))
                Directory.Delete(dataDir, true);
        }
    }
}

// The device the Android stand-in runs on: its host, its UI loop, its data folder and the app's folder.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Runtime;

namespace Android.Stubs
{
    public static class DeviceHost
    {
        static Assembly app;
        static string packageName;

        public static IDeviceHost Current { get; set; } = new DefaultDeviceHost();
        public static UiLoop Loop { get; } = new UiLoop();

        public static string DataDir =>
            Environment.GetEnvironmentVariable("DEVICE_DATA_DIR") ?? Path.Combine(Directory.GetCurrentDirectory(), ".device", "data");

        // The app: the assembly whose Resource class is marked [assembly: ResourceDesigner(..., IsApplication = true)].
        public static Assembly App
        {
            get => app ??= AppDomain.CurrentDomain.GetAssemblies()
                .FirstOrDefault(a => a.GetCustomAttribute<ResourceDesignerAttribute>()?.IsApplication == true);
            set => app = value;
        }

        public static string AppDir => Path.GetDirectoryName(App?.Location) ?? AppContext.BaseDirectory;

        public static string PackageName
        {
            get
            {
                if (packageName != null)
                    return packageName;
                var manifest = Path.Combine(AppDir, "AndroidManifest.xml");
                return packageName = File.Exists(manifest)
                    ? (string)XDocument.Load(manifest).Root.Attribute("package")
                    : App?.GetName().Name.ToLowerInvariant();
            }
            set => packageName = value;
        }
    }
}

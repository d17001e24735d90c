// Stand-in for Syncfusion.Licensing.SyncfusionLicenseProvider: records the key it is given and
// accepts none (no licence check passes on this stand-in).
namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        public static string RegisteredKey { get; private set; }

        public static void RegisterLicense(string licenseKey)
        {
            RegisteredKey = licenseKey;
        }
    }
}

// Stand-in for Syncfusion.Licensing.SyncfusionLicenseProvider: records the key it is given and
// accepts none (no licence check passes on this stand-in); Syncfusion controls show the notice.
namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        public static string RegisteredKey { get; private set; }

        /// <summary>The notice a Syncfusion control shows while no valid licence is registered (always, here).</summary>
        public static string LicenseMessage => RegisteredKey == null
            ? "Syncfusion licence: no licence key registered."
            : "Syncfusion licence: the registered key is not a valid licence.";

        public static void RegisterLicense(string licenseKey)
        {
            RegisteredKey = licenseKey;
        }
    }
}

// Stand-in for Microsoft.Maui.Networking.IConnectivity / Connectivity of MAUI Essentials: the
// network state the device reports; the device switches it with Connectivity.SetNetwork.
using System.Collections.Generic;

namespace Microsoft.Maui.Networking
{
    public enum NetworkAccess
    {
        Unknown,
        None,
        Local,
        ConstrainedInternet,
        Internet,
    }

    public enum ConnectionProfile
    {
        Unknown,
        Bluetooth,
        Cellular,
        Ethernet,
        WiFi,
    }

    public interface IConnectivity
    {
        NetworkAccess NetworkAccess { get; }
        IEnumerable<ConnectionProfile> ConnectionProfiles { get; }
    }

    public static class Connectivity
    {
        private static readonly DeviceConnectivity State = new DeviceConnectivity();

        public static IConnectivity Current => State;

        /// <summary>Called by the device (e.g. its "network on|off" command).</summary>
        public static void SetNetwork(NetworkAccess networkAccess, params ConnectionProfile[] profiles)
        {
            State.NetworkAccess = networkAccess;
            State.ConnectionProfiles = profiles;
        }

        private sealed class DeviceConnectivity : IConnectivity
        {
            public NetworkAccess NetworkAccess { get; set; } = NetworkAccess.Internet;
            public IEnumerable<ConnectionProfile> ConnectionProfiles { get; set; } = new[] { ConnectionProfile.WiFi };
        }
    }
}

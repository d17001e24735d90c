using Microsoft.Maui.Networking;
using System.Linq;

namespace Velvivex.Core.Helpers
{
	/// <summary>
	/// Thin read-only wrappers over MAUI connectivity; each getter queries the current state on
	/// every call, so nothing is cached.
	/// </summary>
	public static class NetworkConnectivity
	{
		/// <summary>
		/// Constrained internet counts as online, so captive or limited networks still pass this
		/// check and requests may still fail.
		/// </summary>
		public static bool HasInternetAccess
		{
			get { return Microsoft.Maui.Networking.Connectivity.Current.NetworkAccess == NetworkAccess.Internet || Microsoft.Maui.Networking.Connectivity.Current.NetworkAccess == NetworkAccess.ConstrainedInternet; }
		}
		//
		// Summary:
		//     Gets a value indicating whether Wi-Fi has been enabled by the device.
		//
		// Returns:
		//     true if Wi-Fi has been enabled by the device; otherwise, false.
		public static bool HasWiFiConnection
		{
			// These profile checks only say which transports are active, not that the internet is
			// reachable; use HasInternetAccess for that.
			get { return Connectivity.Current.ConnectionProfiles.Contains(ConnectionProfile.WiFi); }
		}
        //
        // Summary:
        //     Gets a value indicating whether cellular data has been enabled by the device.
        //
        // Returns:
        //     true if cellular data has been enabled by the device; otherwise, false.
        public static bool HasCellularConnection
		{
			get { return Connectivity.Current.ConnectionProfiles.Contains(ConnectionProfile.Cellular); }
		}
        //
        // Summary:
        //     Gets a value indicating whether ethernet data has been enabled by the device.
        //
        // Returns:
        //     true if ethernet data has been enabled by the device; otherwise, false.
        public static bool HasEthernetConnection
		{
			get { return Microsoft.Maui.Networking.Connectivity.Current.ConnectionProfiles.Contains(ConnectionProfile.Ethernet); }
		}
        //
        // Summary:
        //     Gets a value indicating whether Bluetooth data has been enabled by the device.
        //
        // Returns:
        //     true if Bluetooth data has been enabled by the device; otherwise, false.
        public static bool HasBluetoothConnection
		{
			get { return Microsoft.Maui.Networking.Connectivity.Current.ConnectionProfiles.Contains(ConnectionProfile.Bluetooth); }
		}
        //
        // Summary:
        //     Gets a value indicating the connection type is unknown.
        //
        // Returns:
        //     true if the connection type is unknown; otherwise, false.
        public static bool HasUnknownConnection
		{
			get { return Microsoft.Maui.Networking.Connectivity.Current.ConnectionProfiles.Contains(ConnectionProfile.Unknown); }
		}
	}
}

/*
 * Compile-time constants shared across the app: storage keys, user-facing text, paging and image
 * sizes, version labels and service keys. Because they are const, their values are copied into
 * callers at build time, so a change needs those callers rebuilt.
 */
using System;
using MvvmCross;

namespace Velvivex.Core
{
	public static class AppConstants
    {
        public const string KUserData = "KUserData";
        public const string KUserPassword = "KUserPassword";
        public const string NoInternetMessage = "Cannot connect internet.\nPlease recheck your connection.";
        /// <summary>
        /// WatermarkHelper uses this in place of an empty street or technician name.
        /// </summary>
        public const string EmptyString = "--";
        public const string ShowAll = "Show All";

        public const string ClaimType = "ClaimType";
        public const int PageSize = 10;
        public const int HighImageSize = 1080;
        public const int MediumImageSize = 720;
        public const int LowImageSize = 480;

        /// <summary>
        /// All four version strings repeat the same number, so they must be changed together.
        /// </summary>
        public const string Version = "1.2.6";
        public const string DebugVersion = "Debug (1.2.6)";
        public const string UATVersion = "UAT (1.2.6)";
        public const string LiveVersion = "Live (1.2.6)";

        public const string SyncfusionLicenseKey = "YOUR_SYNCFUSION_LICENSE_KEY";
        public const string GoogleMapsApiKey = "YOUR_GOOGLE_MAPS_API_KEY";
    }

}

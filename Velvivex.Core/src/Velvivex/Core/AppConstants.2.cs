/*
 * Holds compile-time constants shared across the core: a settings key, user-facing text,
 * placeholder labels, paging and image sizes, and build labels.
 */
namespace velvivex.core
{
    public static class AppConstants
    {
        #region keys
        /// <summary>
        /// Settings key for the signed-in user's info stored as JSON; WatermarkHelper reads it back
        /// and deserializes it into UserInfo.
        /// </summary>
        public const string KUserData = "KUserData";
        #endregion

        #region message
        public const string NoInternetMessage = "Cannot connect internet.\nPlease recheck your connection.";
        #endregion

        #region empty
        public const string EmptyString = "--";
        public const string ShowAll = "Show All";
        #endregion

        #region image
        public const string ClaimType = "ClaimType";
        public const int PageSize = 10;
        /// <summary>
        /// The three image sizes go from high to low: 1080, 720, 480.
        /// </summary>
        public const int HighImageSize = 1080;
        public const int MediumImageSize = 720;
        public const int LowImageSize = 480;
        #endregion

        public const string DebugVersion = "Debug (1.0)";
        public const string UATVersion = "UAT (60.0)";
        public const string LiveVersion = "Live (1.1.3)";

        public const string ImageEditorKey = "YOUR_IMAGE_EDITOR_LICENSE_KEY";
    }
}

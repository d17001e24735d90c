using Microsoft.Maui.Storage;

namespace Velvivex.Core.Helpers
{
	/// <summary>
	/// All values live in the platform preference store and survive app restarts until removed or
	/// cleared.
	/// </summary>
	public static class Settings
	{
		private static readonly string SettingsDefaultValue = string.Empty;
		private const string SettingsKey = "settings_key";
		static IPreferences AppSettings
		{
			get
			{
				return Preferences.Default;
			}
		}

		public static string GeneralSettings
        {
			get
            {
				// Returns an empty string when the key has never been set.
				return AppSettings.Get(SettingsKey, SettingsDefaultValue);
            }
            set
            {
				AppSettings.Set(SettingsKey, value);
            }
        }


		/// <summary>
		/// Only types the preference store supports may be used for T; the default is returned when
		/// the key is absent.
		/// </summary>
		public static T Get<T>(string key, T defaultValue)
		{
			return AppSettings.Get(key, defaultValue);
		}

		public static void Set<T>(string key, T value)
		{
			AppSettings.Set(key, value);
		}

		public static void Remove(string key)
		{
			AppSettings.Remove(key);
		}

		/// <summary>
		/// Clear wipes every key, including the stored user data under AppConstants.KUserData, and
		/// the login password kept in secure storage.
		/// </summary>
		public static void Clear()
		{
			AppSettings.Clear();
			SecureStorage.Default.Remove(AppConstants.KUserPassword);
		}
	}
}

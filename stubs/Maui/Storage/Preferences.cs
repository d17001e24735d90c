// Stand-in for Microsoft.Maui.Storage.IPreferences / Preferences of MAUI Essentials: key/value
// preferences persisted as JSON in <device data folder>/preferences.json.
using System.Text.Json;

namespace Microsoft.Maui.Storage
{
    public interface IPreferences
    {
        T Get<T>(string key, T defaultValue);
        void Set<T>(string key, T value);
        void Remove(string key);
        void Clear();
    }

    public static class Preferences
    {
        public static IPreferences Default { get; } = new FilePreferences();

        private sealed class FilePreferences : IPreferences
        {
            private const string FileName = "preferences.json";

            public T Get<T>(string key, T defaultValue) => DeviceDataFolder.Update(FileName, values =>
                (values.TryGetValue(key, out var node) && node != null ? node.Deserialize<T>() : defaultValue, false));

            /// <summary>
            /// This stub stores any type that JSON can serialize, whereas MAUI Preferences accepts
            /// only a fixed set of primitives, string and DateTime, and throws for others.
            /// </summary>
            public void Set<T>(string key, T value) => DeviceDataFolder.Update(FileName, values =>
            {
                values[key] = JsonSerializer.SerializeToNode(value);
                return (0, true);
            });

            public void Remove(string key) => DeviceDataFolder.Update(FileName, values => (0, values.Remove(key)));

            public void Clear() => DeviceDataFolder.Update(FileName, values =>
            {
                values.Clear();
                return (0, true);
            });
        }
    }
}

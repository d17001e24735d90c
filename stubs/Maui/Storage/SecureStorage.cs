// Stand-in for Microsoft.Maui.Storage.ISecureStorage / SecureStorage of MAUI Essentials: string
// values kept in <device data folder>/securestorage.json (no encryption on this stand-in device).
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace Microsoft.Maui.Storage
{
    public interface ISecureStorage
    {
        Task<string> GetAsync(string key);
        Task SetAsync(string key, string value);
        bool Remove(string key);
    }

    public static class SecureStorage
    {
        public static ISecureStorage Default { get; } = new FileSecureStorage();

        private sealed class FileSecureStorage : ISecureStorage
        {
            private const string FileName = "securestorage.json";

            public Task<string> GetAsync(string key) => Task.FromResult(DeviceDataFolder.Update(FileName, values =>
                (values.TryGetValue(key, out var node) ? node?.GetValue<string>() : null, false)));

            /// <summary>
            /// Neither the key nor the value is checked here, whereas MAUI SecureStorage throws
            /// ArgumentNullException for a blank key or a null value.
            /// </summary>
            public Task SetAsync(string key, string value) => Task.FromResult(DeviceDataFolder.Update(FileName, values =>
            {
                values[key] = JsonValue.Create(value);
                return (0, true);
            }));

            public bool Remove(string key) => DeviceDataFolder.Update(FileName, values =>
            {
                var removed = values.Remove(key);
                return (removed, removed);
            });
        }
    }
}

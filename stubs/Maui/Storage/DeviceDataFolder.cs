// Part of the MAUI Essentials stand-in: the device data folder where Preferences and SecureStorage
// keep their files (env var DEVICE_DATA_DIR, default <current dir>/.device/data).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Microsoft.Maui.Storage
{
    internal static class DeviceDataFolder
    {
        private static readonly object FileLock = new object();

        public static string Path =>
            Environment.GetEnvironmentVariable("DEVICE_DATA_DIR")
            ?? System.IO.Path.Combine(Directory.GetCurrentDirectory(), ".device", "data");

        /// <summary>Reads the JSON object file, changes it with <paramref name="change"/> and writes it back when changed.</summary>
        public static T Update<T>(string fileName, Func<Dictionary<string, JsonNode>, (T result, bool changed)> change)
        {
            lock (FileLock)
            {
                var file = System.IO.Path.Combine(Path, fileName);
                var values = File.Exists(file)
                    ? JsonSerializer.Deserialize<Dictionary<string, JsonNode>>(File.ReadAllText(file))
                    : new Dictionary<string, JsonNode>();
                var (result, changed) = change(values);
                if (changed)
                {
                    Directory.CreateDirectory(Path);
                    File.WriteAllText(file, JsonSerializer.Serialize(values));
                }
                return result;
            }
        }
    }
}

// Stand-in for Android's SharedPreferences: a JSON file per name in the device's data folder.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Android.Content
{
    sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences, ISharedPreferencesEditor
    {
        static readonly Dictionary<string, SharedPreferences> open = new Dictionary<string, SharedPreferences>();
        readonly string path;
        Dictionary<string, string> values;
        Dictionary<string, string> edits;

        SharedPreferences(string path)
        {
            this.path = path;
        }

        public static SharedPreferences Open(string path)
        {
            lock (open)
            {
                if (!open.TryGetValue(path, out var prefs))
                    open[path] = prefs = new SharedPreferences(path);
                return prefs;
            }
        }

        Dictionary<string, string> Values => values ??= File.Exists(path)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
            : new Dictionary<string, string>();

        public string GetString(string key, string defValue) => Values.TryGetValue(key, out var v) ? v : defValue;

        /// <summary>
        /// Each call drops edits not yet committed, since every editor is this same object; Android
        /// gives each Edit call its own editor.
        /// </summary>
        public ISharedPreferencesEditor Edit()
        {
            edits = new Dictionary<string, string>();
            return this;
        }

        public ISharedPreferencesEditor PutString(string key, string value)
        {
            edits[key] = value;
            return this;
        }

        public bool Commit()
        {
            foreach (var e in edits)
                if (e.Value == null)
                    Values.Remove(e.Key);
                else
                    Values[e.Key] = e.Value;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonSerializer.Serialize(Values));
            return true;
        }
    }
}

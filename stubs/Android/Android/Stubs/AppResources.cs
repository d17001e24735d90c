// The app's resources as the Android stand-in sees them: ids and names from the app's Resource class (and the
// framework's Android.Resource), values XML and files under the Resources folder next to the app assembly.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Runtime;

namespace Android.Stubs
{
    public static class AppResources
    {
        static Dictionary<int, (string Kind, string Name)> names;
        static Dictionary<(string, string), int> ids;
        static Dictionary<(string, string), string> values;
        static int generated = 0x7f0bf000;

        static readonly Dictionary<string, string> kinds = new Dictionary<string, string>
        {
            ["anim"] = "Animation", ["attr"] = "Attribute", ["color"] = "Color", ["dimen"] = "Dimension", ["drawable"] = "Drawable",
            ["id"] = "Id", ["layout"] = "Layout", ["mipmap"] = "Mipmap", ["string"] = "String", ["style"] = "Style",
        };

        public static string Folder => Path.Combine(DeviceHost.AppDir, "Resources");

        static void Load()
        {
            if (names != null)
                return;
            names = new Dictionary<int, (string, string)>();
            ids = new Dictionary<(string, string), int>();
            var app = DeviceHost.App?.GetCustomAttribute<ResourceDesignerAttribute>();
            var types = new List<(Type, bool)> { (typeof(global::Android.Resource), true) };
            if (app != null)
                types.Add((DeviceHost.App.GetType(app.FullName), false));
            foreach (var (type, framework) in types)
                foreach (var nested in type.GetNestedTypes())
                    foreach (var f in nested.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                    {
                        var kind = (framework ? "android:" : "") + nested.Name;
                        var name = framework ? f.Name.ToLowerInvariant() : f.Name;
                        var id = (int)f.GetValue(null);
                        ids[(kind, name)] = id;
                        names.TryAdd(id, (kind, name));
                    }
        }

        // "@+id/name", "@id/name", "@layout/name", "@android:id/text1", "@drawable/name"...: its id, 0 when unknown
        // (a new "@+id/" gets a fresh id).
        public static int Id(string reference)
        {
            Load();
            var r = reference.TrimStart('@', '+');
            var framework = r.StartsWith("android:");
            if (framework)
                r = r.Substring("android:".Length);
            var slash = r.IndexOf('/');
            if (slash < 0 || !kinds.TryGetValue(r.Substring(0, slash), out var kind))
                return 0;
            var name = r.Substring(slash + 1);
            var key = ((framework ? "android:" : "") + kind, framework ? name.Replace("_", "").ToLowerInvariant() : name);
            lock (ids)
            {
                if (ids.TryGetValue(key, out var id))
                    return id;
                if (kind != "Id" || !reference.StartsWith("@+"))
                    return 0;
                ids[key] = ++generated;
                names[generated] = key;
                return generated;
            }
        }

        public static string Name(int id)
        {
            Load();
            lock (ids)
                return names.TryGetValue(id, out var n) ? n.Name : null;
        }

        public static string Kind(int id)
        {
            Load();
            lock (ids)
                return names.TryGetValue(id, out var n) ? n.Kind : null;
        }

        // A value from Resources/values/*.xml (<string>, <color>, <dimen>...), following "@kind/name" references.
        public static string Value(int id)
        {
            var kind = Kind(id);
            if (kind == null)
                return null;
            if (values == null)
            {
                var v = new Dictionary<(string, string), string>();
                var dir = Path.Combine(Folder, "values");
                if (Directory.Exists(dir))
                    foreach (var file in Directory.GetFiles(dir, "*.xml"))
                        foreach (var e in XDocument.Load(file).Root.Elements())
                            if (e.Attribute("name") != null && kinds.TryGetValue(e.Name.LocalName, out var k))
                                v[(k, (string)e.Attribute("name"))] = e.Value;
                values = v;
            }
            if (!values.TryGetValue((kind, Name(id)), out var value))
                return null;
            return value.StartsWith("@") && Id(value) != 0 ? Value(Id(value)) : value;
        }

        // The file of a layout, drawable, anim... resource, or null.
        public static string File(int id)
        {
            var kind = Kind(id);
            var folder = kinds.FirstOrDefault(k => k.Value == kind).Key;
            if (folder == null || !Directory.Exists(Folder))
                return null;
            return Directory.GetDirectories(Folder, folder + "*")
                .SelectMany(d => Directory.GetFiles(d, Name(id) + ".*")).FirstOrDefault();
        }
    }
}

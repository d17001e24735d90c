// Stand-in for Android.Content.ContentValues of .NET for Android (Mono.Android).
using System.Collections.Generic;

namespace Android.Content
{
    public sealed class ContentValues : Java.Lang.Object
    {
        public Dictionary<string, object> Values { get; } = new Dictionary<string, object>();

        public void Put(string key, string value) => Values[key] = value;
        public void Put(string key, long value) => Values[key] = value;
    }
}

// Stand-in for Android.Runtime.TypeManager of .NET for Android: Java-name to managed-type mappings of bindings.
using System;
using System.Collections.Generic;

namespace Android.Runtime
{
    public static class TypeManager
    {
        static readonly Dictionary<string, Converter<string, Type>> packages = new Dictionary<string, Converter<string, Type>>();

        public static void RegisterPackages(string[] packages, Converter<string, Type>[] lookups)
        {
            for (int i = 0; i < packages.Length; i++)
                TypeManager.packages[packages[i]] = lookups[i];
        }

        public static string LookupTypeMapping(string[] mappings, string javaType)
        {
            foreach (var m in mappings)
                if (m.StartsWith(javaType + ":"))
                    return m.Substring(javaType.Length + 1).Replace('/', '+');
            return null;
        }
    }
}

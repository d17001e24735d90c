// Stand-in for Java.Lang.Class of .NET for Android (Mono.Android).
using System;
using System.Reflection;
using Android.Runtime;

namespace Java.Lang
{
    public sealed class Class : Object
    {
        readonly Type type;

        internal Class(Type type)
        {
            this.type = type;
        }

        /// <summary>
        /// A type without a Register attribute gets its .NET full name here; Android reports its
        /// generated Java wrapper name.
        /// </summary>
        public string Name => (type.GetCustomAttribute<RegisterAttribute>(false)?.Name ?? type.FullName).Replace('/', '.');
        public string SimpleName => type.Name;
    }
}

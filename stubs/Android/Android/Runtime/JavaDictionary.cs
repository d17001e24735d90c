// Stand-in for Android.Runtime.JavaDictionary<K,V> of .NET for Android: a java.util.Map seen from C#.
using System;
using System.Collections.Generic;
using Android.Stubs;

namespace Android.Runtime
{
    public class JavaDictionary<K, V> : Dictionary<K, V>
    {
        public static IDictionary<K, V> FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            var result = new JavaDictionary<K, V>();
            if (Jni.Target(handle) is System.Collections.IDictionary map)
                foreach (System.Collections.DictionaryEntry e in map)
                    result[(K)Convert(e.Key, typeof(K))] = (V)Convert(e.Value, typeof(V));
            return result;
        }

        static object Convert(object o, Type t) =>
            o == null || t.IsInstanceOfType(o) ? o : Java.Lang.Object.GetObject(Jni.HandleOf(o), JniHandleOwnership.DoNotTransfer, t);
    }
}

// Stand-in for the Java VM behind .NET for Android's JNI: a table of handles to Java objects and their managed
// peers, Java classes written in C# and registered by JNI name, and calls dispatched by name and signature.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Loader;
using Android.Runtime;

namespace Android.Stubs
{
    public static class Jni
    {
        class Entry { public object Target; public object Peer; }

        internal class JavaClass { public string Name; public Type Type; }
        internal class JavaMethod { public JavaClass Class; public string Name; public string Signature; }

        static readonly object gate = new object();
        static readonly Dictionary<IntPtr, Entry> handles = new Dictionary<IntPtr, Entry>();
        static readonly Dictionary<object, IntPtr> byTarget = new Dictionary<object, IntPtr>(ReferenceEqualityComparer.Instance);
        static readonly Dictionary<string, Type> javaTypes = new Dictionary<string, Type>();
        static readonly ConcurrentDictionary<string, IntPtr> named = new ConcurrentDictionary<string, IntPtr>();
        static readonly ConcurrentDictionary<Type, bool> bound = new ConcurrentDictionary<Type, bool>();
        static long next = 0x10000;
        static readonly HashSet<Assembly> scanned = new HashSet<Assembly>();

        // A Java class written in C#: instances of `type` are the Java objects of class `jniName`.
        public static void Register(string jniName, Type type)
        {
            lock (gate)
                javaTypes[jniName] = type;
        }

        public static object Target(IntPtr handle)
        {
            lock (gate)
                return handles.TryGetValue(handle, out var e) ? e.Target : null;
        }

        public static IntPtr HandleOf(object target)
        {
            if (target == null)
                return IntPtr.Zero;
            if (target is IJavaObject jo)
                return jo.Handle;
            lock (gate)
                return byTarget.TryGetValue(target, out var h) ? h : Add(target, null);
        }

        // Calls a Java method on a Java object as Java code does (arguments and result as Java-side objects).
        public static unsafe object Call(object target, string name, string signature, params object[] args)
        {
            var raw = new long[args.Length];
            var ps = Params(signature);
            for (int i = 0; i < args.Length; i++)
                raw[i] = FromObject(args[i], ps[i]);
            fixed (long* p = raw)
                return ToObject(Invoke(HandleOf(target), name, signature, p), Return(signature));
        }

        internal static IntPtr Add(object target, object peer)
        {
            lock (gate)
            {
                var h = (IntPtr)(next += 4);
                handles[h] = new Entry { Target = target, Peer = peer };
                if (target != null && !(target is string))
                    byTarget[target] = h;
                return h;
            }
        }

        internal static object Peer(IntPtr handle)
        {
            lock (gate)
                return handles.TryGetValue(handle, out var e) ? e.Peer : null;
        }

        internal static void SetPeer(IntPtr handle, object peer)
        {
            lock (gate)
            {
                if (!handles.TryGetValue(handle, out var e))
                    handles[handle] = e = new Entry();
                e.Peer = peer;
                if (e.Target == null)
                {
                    e.Target = peer;
                    byTarget[peer] = handle;
                }
            }
        }

        // A binding of a Java class ([Register(..., DoNotGenerateAcw=true)]) gets its handle from the Java side.
        internal static bool IsBound(Type type) => bound.GetOrAdd(type, t =>
            t.GetCustomAttribute<RegisterAttribute>(false)?.DoNotGenerateAcw == true && JavaType(t.GetCustomAttribute<RegisterAttribute>(false).Name) != null);

        internal static Type JavaType(string jniName)
        {
            lock (gate)
                if (javaTypes.TryGetValue(jniName, out var t))
                    return t;
            LoadLibraries();
            lock (gate)
                return javaTypes.TryGetValue(jniName, out var t) ? t : null;
        }

        // Loads the Java-side assemblies that bindings name with [assembly: JavaLibrary("...")] and runs their
        // module initializers, which register their classes.
        static void LoadLibraries()
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                lock (gate)
                    if (!scanned.Add(asm))
                        continue;
                foreach (var lib in asm.GetCustomAttributes<JavaLibraryAttribute>())
                    RuntimeHelpers.RunModuleConstructor(Assembly.Load(lib.AssemblyName).ManifestModule.ModuleHandle);
            }
        }

        internal static IntPtr Named(string key, Func<object> make) => named.GetOrAdd(key, _ => Add(make(), null));

        /// <summary>
        /// Unlike JNI's FindClass, which gives null with a pending NoClassDefFoundError for an
        /// unknown class, this always gives a class handle; its Type is null when no registered
        /// Java-side class and no [Register]ed managed type has the name.
        /// </summary>
        internal static IntPtr FindClass(string name) =>
            Named("class:" + name, () => new JavaClass { Name = name, Type = JavaType(name) ?? ManagedType(name) });

        internal static IntPtr ClassOf(IntPtr handle)
        {
            var target = Target(handle);
            var type = target.GetType();
            lock (gate)
                foreach (var kv in javaTypes)
                    if (kv.Value == type)
                        return FindClass(kv.Key);
            return FindClass(type.GetCustomAttribute<RegisterAttribute>(false)?.Name ?? type.FullName);
        }

        internal static Type ManagedType(string jniName) =>
            AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => SafeTypes(a))
                .FirstOrDefault(t => t.GetCustomAttribute<RegisterAttribute>(false)?.Name == jniName && t.IsInterface)
            ?? AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => SafeTypes(a))
                .FirstOrDefault(t => t.GetCustomAttribute<RegisterAttribute>(false)?.Name == jniName);

        static IEnumerable<Type> SafeTypes(Assembly a)
        {
            try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }

        internal static bool IsInstanceOf(IntPtr handle, IntPtr cls)
        {
            var target = Target(handle);
            var type = ((JavaClass)Target(cls)).Type;
            // A class whose Type is null accepts every object here. A handle with no target is
            // also an instance of any class, as JNI's IsInstanceOf treats a null object.
            return target == null || type == null || type.IsInstanceOfType(target)
                || (Peer(handle) is object p && type.IsInstanceOfType(p));
        }

        /// <summary>
        /// Unlike JNI's GetMethodID, this never fails with NoSuchMethodError: any name and
        /// signature get an id. The lookup waits until Invoke, which throws MissingMethodException
        /// when no method fits.
        /// </summary>
        internal static IntPtr MethodId(IntPtr cls, string name, string signature) =>
            Named("method:" + ((JavaClass)Target(cls)).Name + "." + name + signature,
                () => new JavaMethod { Class = (JavaClass)Target(cls), Name = name, Signature = signature });

        internal static JavaMethod Method(IntPtr id) => (JavaMethod)Target(id);

        // Creates the Java object for a `new` of class `jniName` from a managed peer of type `peerType`.
        internal static unsafe IntPtr NewObject(string jniName, Type peerType, string signature, long* args)
        {
            var javaType = JavaType(jniName);
            // Unlike JNI's NewObject, this handle may name no Java object: no Java-side class is
            // registered for the name, or the peer type is not a DoNotGenerateAcw binding. SetPeer
            // on such a handle makes the peer its target.
            if (javaType == null || !IsBound(peerType))
                return Add(null, null);
            var values = Args(signature, args);
            var ctor = javaType.GetConstructors().FirstOrDefault(c => Fits(c.GetParameters(), values))
                ?? throw new MissingMethodException(jniName, "<init>" + signature);
            return Add(ctor.Invoke(values), null);
        }

        internal static unsafe long Invoke(IntPtr self, string name, string signature, long* args)
        {
            var target = Target(self) ?? throw new Java.Lang.NullPointerException(name);
            var ret = Return(signature);
            if (target is Enum && name == "name")
                return FromObject(target.ToString(), ret);
            var registered = RegisteredMethod(target.GetType(), name, signature);
            if (registered != null)
            {
                var connector = registered.GetCustomAttribute<RegisterAttribute>().Connector;
                if (!string.IsNullOrEmpty(connector))
                    return ViaConnector(connector, self, signature, args, ret);
                var ps = registered.GetParameters();
                var managed = Params(signature).Select((d, i) => ToManaged(args[i], d, ps[i].ParameterType)).ToArray();
                return FromObject(registered.Invoke(target, managed), ret);
            }
            var values = Args(signature, args);
            var m = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(x => x.Name == name && Fits(x.GetParameters(), values))
                ?? throw new MissingMethodException(target.GetType().FullName, name + signature);
            return FromObject(m.Invoke(target, values), ret);
        }

        internal static unsafe long InvokeStatic(string jniName, string name, string signature, long* args)
        {
            var type = JavaType(jniName) ?? throw new TypeLoadException(jniName);
            var values = Args(signature, args);
            var m = type.GetMethods(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(x => x.Name == name && Fits(x.GetParameters(), values))
                ?? throw new MissingMethodException(jniName, name + signature);
            return FromObject(m.Invoke(null, values), Return(signature));
        }

        // Fields are "name.descriptor"; a Java-side class holds them as public fields or properties.
        internal static object GetField(Type type, object target, string id)
        {
            var name = id.Substring(0, id.IndexOf('.'));
            var flags = BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance);
            return type.GetField(name, flags)?.GetValue(target) ?? type.GetProperty(name, flags)?.GetValue(target);
        }

        internal static void SetField(object target, string id, object value)
        {
            var name = id.Substring(0, id.IndexOf('.'));
            var f = target.GetType().GetField(name);
            if (f != null)
                f.SetValue(target, value);
            else
                target.GetType().GetProperty(name).SetValue(target, value);
        }

        static MethodInfo RegisteredMethod(Type type, string name, string signature)
        {
            for (var t = type; t != null; t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    if (Matches(m, name, signature))
                        return m;
            foreach (var i in type.GetInterfaces())
                foreach (var m in i.GetMethods())
                    if (Matches(m, name, signature))
                        return m;
            return null;
        }

        static bool Matches(MethodInfo m, string name, string signature)
        {
            var r = m.GetCustomAttribute<RegisterAttribute>();
            return r != null && r.Name == name && r.Signature == signature;
        }

        // "GetXHandler:Namespace.Type/Nested, Assembly" names a static method returning the native-callable delegate.
        static unsafe long ViaConnector(string connector, IntPtr self, string signature, long* args, char ret)
        {
            var parts = connector.Split(':');
            var typeName = parts[1].Split(',')[0].Trim().Replace('/', '+');
            // Only this load context's assemblies: an earlier app "process" (the test harness's previous load
            // context) may still be loaded, with a type of the same name.
            var type = AssemblyLoadContext.GetLoadContext(typeof(Jni).Assembly).Assemblies.Select(a => a.GetType(typeName)).First(t => t != null);
            var d = (Delegate)type.GetMethod(parts[0], BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, null);
            var ps = d.Method.GetParameters();
            var call = new object[ps.Length];
            // The first argument, the JNIEnv pointer that JNI hands to a native method, is zero
            // here. The second is the object's handle.
            call[0] = IntPtr.Zero;
            call[1] = self;
            for (int i = 2; i < ps.Length; i++)
                call[i] = Raw(args[i - 2], ps[i].ParameterType);
            var result = d.DynamicInvoke(call);
            return result switch
            {
                null => 0,
                IntPtr p => (long)p,
                bool b => b ? 1 : 0,
                float f => BitConverter.SingleToInt32Bits(f),
                double x => BitConverter.DoubleToInt64Bits(x),
                _ => Convert.ToInt64(result),
            };
        }

        static object Raw(long v, Type t) =>
            t == typeof(IntPtr) ? (IntPtr)v : t == typeof(bool) ? v != 0 : t == typeof(float) ? BitConverter.Int32BitsToSingle((int)v)
            : t == typeof(double) ? BitConverter.Int64BitsToDouble(v) : t == typeof(long) ? v : Convert.ChangeType(v, t);

        static object ToManaged(long v, char d, Type t)
        {
            if (d != 'L' && d != '[')
                return ToObject(v, d);
            if (t == typeof(string))
                return Target((IntPtr)v) as string;
            return Java.Lang.Object.GetObject((IntPtr)v, JniHandleOwnership.DoNotTransfer, t);
        }

        static unsafe object[] Args(string signature, long* args) =>
            Params(signature).Select((d, i) => ToObject(args[i], d)).ToArray();

        static bool Fits(ParameterInfo[] ps, object[] values) =>
            ps.Length == values.Length && ps.Select((p, i) => values[i] == null ? !p.ParameterType.IsValueType : p.ParameterType.IsInstanceOfType(values[i])).All(x => x);

        internal static object ToObject(long v, char d) => d switch
        {
            'Z' => v != 0,
            'B' => (sbyte)v,
            'C' => (char)v,
            'S' => (short)v,
            'I' => (int)v,
            'J' => v,
            'F' => BitConverter.Int32BitsToSingle((int)v),
            'D' => BitConverter.Int64BitsToDouble(v),
            'V' => null,
            _ => Target((IntPtr)v),
        };

        internal static long FromObject(object o, char d) => d switch
        {
            'V' => 0,
            'Z' => (bool)o ? 1 : 0,
            'F' => BitConverter.SingleToInt32Bits(Convert.ToSingle(o)),
            'D' => BitConverter.DoubleToInt64Bits(Convert.ToDouble(o)),
            'L' or '[' => (long)HandleOf(o),
            _ => Convert.ToInt64(o),
        };

        internal static char Return(string signature) => signature[signature.IndexOf(')') + 1];

        internal static List<char> Params(string signature)
        {
            var list = new List<char>();
            for (int i = 1; signature[i] != ')'; i++)
            {
                list.Add(signature[i] == '[' ? '[' : signature[i]);
                while (signature[i] == '[')
                    i++;
                if (signature[i] == 'L')
                    i = signature.IndexOf(';', i);
            }
            return list;
        }
    }
}

// Stand-in for Java.Lang.Object of .NET for Android (Mono.Android): the base of every Java peer; its handle
// lives in the Java VM stand-in (Android.Stubs.Jni).
using System;
using System.Reflection;
using Android.Runtime;
using Android.Stubs;
using Java.Interop;

namespace Java.Lang
{
    public class Object : IJavaObject, IJavaPeerable
    {
        static readonly JniPeerMembers _members = new XAPeerMembers("java/lang/Object", typeof(Object));
        IntPtr handle;

        public Object()
        {
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            if (handle != IntPtr.Zero)
                SetHandle(handle, transfer);
        }

        // A managed object is its own Java object; a binding of a Java class gets its handle from the Java side.
        public IntPtr Handle
        {
            get
            {
                if (handle == IntPtr.Zero && !Jni.IsBound(GetType()))
                    SetHandle(Jni.Add(this, this), JniHandleOwnership.DoNotTransfer);
                return handle;
            }
        }

        public JniObjectReference PeerReference => new JniObjectReference(Handle);
        public virtual JniPeerMembers JniPeerMembers => _members;
        protected virtual IntPtr ThresholdClass => JniPeerMembers.JniPeerType.PeerReference.Handle;
        protected virtual Type ThresholdType => JniPeerMembers.ManagedPeerType;
        public Class Class => new Class(GetType());

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            handle = value;
            Jni.SetPeer(value, this);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject =>
            (T)GetObject(handle, transfer, typeof(T));

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject =>
            (T)GetObject(handle, transfer, typeof(T));

        // The peer already known for the handle, the Java object itself when it is managed, or a new peer
        // (a binding class, or an interface's invoker) made through its (IntPtr, JniHandleOwnership) constructor.
        public static IJavaObject GetObject(IntPtr handle, JniHandleOwnership transfer, Type type)
        {
            if (handle == IntPtr.Zero)
                return null;
            if (Jni.Peer(handle) is IJavaObject peer && type.IsInstanceOfType(peer))
                return peer;
            if (Jni.Target(handle) is IJavaObject target && type.IsInstanceOfType(target))
                return target;
            var make = type;
            if (type.IsInterface)
                make = type.Assembly.GetType(type.GetCustomAttribute<RegisterAttribute>().Connector.Replace('/', '+'));
            else if (type.IsAbstract)
                make = type.Assembly.GetType(type.FullName + "Invoker");
            return (IJavaObject)Activator.CreateInstance(make, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null,
                new object[] { handle, JniHandleOwnership.DoNotTransfer }, null);
        }
    }
}

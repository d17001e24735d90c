// Stand-in for Android.Runtime.JNIEnv of .NET for Android: JNI calls served by the Java VM stand-in (Android.Stubs.Jni).
using System;
using Android.Stubs;

namespace Android.Runtime
{
    public static unsafe class JNIEnv
    {
        public static IntPtr GetObjectClass(IntPtr jobject) => Jni.ClassOf(jobject);
        public static IntPtr GetMethodID(IntPtr kls, string name, string signature) => Jni.MethodId(kls, name, signature);
        public static string GetClassNameFromInstance(IntPtr jobject) => ((Jni.JavaClass)Jni.Target(Jni.ClassOf(jobject))).Name;
        public static bool IsInstanceOf(IntPtr obj, IntPtr clazz) => Jni.IsInstanceOf(obj, clazz);
        public static IntPtr NewGlobalRef(IntPtr jobject) => jobject;
        public static void DeleteGlobalRef(IntPtr jobject) { }
        public static void DeleteLocalRef(IntPtr jobject) { }
        public static IntPtr NewString(string text) => Jni.HandleOf(text);
        public static string GetString(IntPtr value, JniHandleOwnership transfer) => (string)Jni.Target(value);
        public static IntPtr ToLocalJniHandle(IJavaObject value) => value?.Handle ?? IntPtr.Zero;

        public static Array GetArray(IntPtr array_ptr, JniHandleOwnership transfer, Type element_type)
        {
            if (Jni.Target(array_ptr) is not Array items)
                return null;
            var result = Array.CreateInstance(element_type, items.Length);
            for (int i = 0; i < items.Length; i++)
                result.SetValue(Java.Lang.Object.GetObject(Jni.HandleOf(items.GetValue(i)), JniHandleOwnership.DoNotTransfer, element_type), i);
            return result;
        }

        public static IntPtr StartCreateInstance(string jniClassName, string signature, params JValue[] args) => Jni.Add(null, null);
        public static void FinishCreateInstance(IntPtr instance, string signature, params JValue[] args) { }

        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod) => Call(jobject, jmethod, null);
        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => Call(jobject, jmethod, parms);
        public static bool CallBooleanMethod(IntPtr jobject, IntPtr jmethod) => Call(jobject, jmethod, null) != 0;
        public static bool CallBooleanMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => Call(jobject, jmethod, parms) != 0;
        public static int CallIntMethod(IntPtr jobject, IntPtr jmethod) => (int)Call(jobject, jmethod, null);
        public static float CallFloatMethod(IntPtr jobject, IntPtr jmethod) => BitConverter.Int32BitsToSingle((int)Call(jobject, jmethod, null));
        public static IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod) => (IntPtr)Call(jobject, jmethod, null);

        static long Call(IntPtr jobject, IntPtr jmethod, JValue* parms)
        {
            var m = Jni.Method(jmethod);
            return Jni.Invoke(jobject, m.Name, m.Signature, (long*)parms);
        }
    }
}

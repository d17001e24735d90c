// Stand-in for Android.Runtime.JValue of .NET for Android: one JNI argument (primitive bits or object handle).
using System;

namespace Android.Runtime
{
    public struct JValue
    {
        internal long raw;

        public JValue(bool value) { raw = value ? 1 : 0; }
        public JValue(int value) { raw = value; }
        public JValue(float value) { raw = BitConverter.SingleToInt32Bits(value); }
        public JValue(IntPtr value) { raw = (long)value; }
        public JValue(IJavaObject value) { raw = (long)(value?.Handle ?? IntPtr.Zero); }
    }
}

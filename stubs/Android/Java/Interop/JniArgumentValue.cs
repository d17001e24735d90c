// Stand-in for Java.Interop.JniArgumentValue: one JNI argument (primitive bits or object handle).
using System;

namespace Java.Interop
{
    public struct JniArgumentValue
    {
        internal long raw;

        public JniArgumentValue(bool value) { raw = value ? 1 : 0; }
        public JniArgumentValue(int value) { raw = value; }
        public JniArgumentValue(float value) { raw = BitConverter.SingleToInt32Bits(value); }
        public JniArgumentValue(IntPtr value) { raw = (long)value; }
    }
}

// Stand-in for Android.Runtime.JNINativeWrapper of .NET for Android (delegates are called as they are).
using System;

namespace Android.Runtime
{
    public static class JNINativeWrapper
    {
        public static Delegate CreateDelegate(Delegate dlg) => dlg;
    }
}

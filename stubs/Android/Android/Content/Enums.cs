// Stand-in for enums of Android.Content of .NET for Android (Mono.Android).
using System;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        NoHistory = 0x40000000,
        SingleTop = 0x20000000,
        NewTask = 0x10000000,
        ClearTop = 0x04000000,
        ClearTask = 0x00008000,
    }

    public enum FileCreationMode
    {
        Private = 0,
    }

    public enum TrimMemory
    {
        UiHidden = 20,
    }
}

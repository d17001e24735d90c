// Stand-in for Android.Resource of .NET for Android: the framework's own resource ids.
namespace Android
{
    public sealed class Resource
    {
        public sealed class Id
        {
            public const int Button1 = 16908313;
            public const int Content = 16908290;
        }

        public sealed class Color
        {
            public const int Transparent = 17170445;
        }
    }
}

// Stand-in for Java.Lang.Math of .NET for Android (Mono.Android).
namespace Java.Lang
{
    public static class Math
    {
        public static float Abs(float a) => System.Math.Abs(a);
    }
}

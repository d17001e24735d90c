// Stand-in for Android.Icu.Util of .NET for Android (CreateClaimView imports the namespace).
namespace Android.Icu.Util
{
    public sealed class ULocale : Java.Lang.Object
    {
    }
}

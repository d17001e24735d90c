// Stand-in for Java.Util of .NET for Android (LoginView imports the namespace).
namespace Java.Util
{
    public sealed class Locale : Java.Lang.Object
    {
    }
}

// Stand-in for Java.Lang.NullPointerException of .NET for Android (Mono.Android).
namespace Java.Lang
{
    public class NullPointerException : Exception
    {
        public NullPointerException(string message) : base(message)
        {
        }
    }
}

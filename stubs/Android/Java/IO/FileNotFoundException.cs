// Stand-in for Java.IO.FileNotFoundException of .NET for Android (Mono.Android).
namespace Java.IO
{
    public class FileNotFoundException : IOException
    {
        public FileNotFoundException(string message) : base(message)
        {
        }
    }
}

// Stand-in for Java.Lang.StringBuffer of .NET for Android (Mono.Android).
using System.Text;

namespace Java.Lang
{
    public sealed class StringBuffer : Object
    {
        readonly StringBuilder text = new StringBuilder();

        public StringBuffer Append(string s)
        {
            text.Append(s);
            return this;
        }

        public override string ToString() => text.ToString();
    }
}

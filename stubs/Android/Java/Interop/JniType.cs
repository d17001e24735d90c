// Stand-in for Java.Interop.JniType: a Java class.
namespace Java.Interop
{
    public sealed class JniType
    {
        internal JniType(JniObjectReference reference)
        {
            PeerReference = reference;
        }

        public JniObjectReference PeerReference { get; }
    }
}

// Stand-in for Android.Util.IAttributeSet of .NET for Android: the attributes of one layout element.
using Android.Runtime;

namespace Android.Util
{
    public interface IAttributeSet : IJavaObject
    {
        // namespace null matches any namespace.
        string GetAttributeValue(string namespaceURI, string name);
        int GetAttributeResourceValue(string namespaceURI, string attribute, int defaultValue);
    }
}

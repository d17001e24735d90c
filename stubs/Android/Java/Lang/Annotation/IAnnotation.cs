// Stand-in for Java.Lang.Annotation of .NET for Android (the binding's files import the namespace).
using Android.Runtime;

namespace Java.Lang.Annotation
{
    public interface IAnnotation : IJavaObject
    {
    }
}

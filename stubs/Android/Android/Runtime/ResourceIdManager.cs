// Stand-in for Android.Runtime.ResourceIdManager of .NET for Android (the designer's ids are final here).
namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}

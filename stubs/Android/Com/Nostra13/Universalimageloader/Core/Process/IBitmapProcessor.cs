// Stand-in for Com.Nostra13.Universalimageloader.Core.Process.IBitmapProcessor (Universal Image Loader binding).
using Android.Runtime;

namespace Com.Nostra13.Universalimageloader.Core.Process
{
    public interface IBitmapProcessor : IJavaObject
    {
    }
}

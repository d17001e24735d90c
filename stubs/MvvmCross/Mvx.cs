// Stand-in for MvvmCross.Mvx of MvvmCross 9.0: the static access point to the IoC container.
using MvvmCross.IoC;

namespace MvvmCross
{
    public static class Mvx
    {
        public static IMvxIoCProvider IoCProvider { get; internal set; }
    }
}

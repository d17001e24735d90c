// Stand-in for MvvmCross.Platforms.Android.Views.IMvxAndroidApplication of MvvmCross 9.0: marks the
// application object of an MvvmCross app.
namespace MvvmCross.Platforms.Android.Views
{
    public interface IMvxAndroidApplication
    {
    }
}

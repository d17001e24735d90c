// Stand-in for MvvmCross.Navigation.EventArguments.IMvxNavigateEventArgs of MvvmCross 9.0: the
// navigation arguments a view model can be loaded with (the app passes none).
namespace MvvmCross.Navigation.EventArguments
{
    public interface IMvxNavigateEventArgs
    {
    }
}

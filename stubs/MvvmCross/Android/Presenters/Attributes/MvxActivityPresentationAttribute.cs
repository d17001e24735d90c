// Stand-in for the namespace MvvmCross.Platforms.Android.Presenters.Attributes of MvvmCross 9.0, which the app
// imports: the attribute that marks a view as an activity. MvxAndroidViewPresenter shows every view model as an
// activity and reads no attribute.
using System;

namespace MvvmCross.Platforms.Android.Presenters.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public class MvxActivityPresentationAttribute : Attribute
    {
    }
}

using System;

namespace Velvivex.Android.Attributes
{
    /// <summary>
    /// Names the screen view model and the container a fragment belongs to. It is a marker only:
    /// CreateJobView.GoToTab creates and places these fragments itself.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class MvxFragmentAttribute : Attribute
    {
        public MvxFragmentAttribute(Type parentActivityViewModelType, int fragmentContentId)
        {
            ParentActivityViewModelType = parentActivityViewModelType;
            FragmentContentId = fragmentContentId;
        }

        public Type ParentActivityViewModelType { get; }

        public int FragmentContentId { get; }
    }
}

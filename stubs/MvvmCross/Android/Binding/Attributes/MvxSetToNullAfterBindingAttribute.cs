// Stand-in for MvvmCross.Binding.Attributes.MvxSetToNullAfterBindingAttribute of MvvmCross 9.0: a view property
// so marked is set back to null when its binding is cleared.
using System;

namespace MvvmCross.Binding.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public class MvxSetToNullAfterBindingAttribute : Attribute
    {
    }
}

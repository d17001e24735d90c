// Stand-in for MvvmCross.Exceptions.MvxException of MvvmCross 9.0.
using System;

namespace MvvmCross.Exceptions
{
    public class MvxException : Exception
    {
        public MvxException(string message) : base(message)
        {
        }
    }
}

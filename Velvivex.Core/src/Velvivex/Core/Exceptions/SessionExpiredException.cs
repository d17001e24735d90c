/*
 * Exception whose message is always "Session Expired"; it has no constructor that takes a custom
 * message or an inner exception.
 */
using System;

namespace Velvivex.Core.Exceptions
{
    public class SessionExpiredException : Exception
    {
        public SessionExpiredException() : base("Session Expired")
        {
        }
    }
}

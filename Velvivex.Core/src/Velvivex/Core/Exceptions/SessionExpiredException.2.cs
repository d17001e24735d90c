/*
 * Exception with a fixed message; ClaimListViewModel catches it and calls
 * HandleSessionExpiredAsync to send the user back to login.
 */
using System;

namespace velvivex.core.Exceptions
{
    public class SessionExpiredException : Exception
    {
        public SessionExpiredException() : base("Session Expired")
        {
        }
    }
}

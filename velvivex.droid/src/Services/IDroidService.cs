/*
 * Exposes an Android Context that callers can both read and replace.
 */
using Android.Content;

namespace velvivex.droid.Services
{
    public interface IDroidService
    {
        Context CurrentContext { get; set; }
    }
}

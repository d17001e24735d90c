/*
 * Exposes a settable Android Context as the current context.
 */
using Android.App;
using Android.Content;

namespace Velvivex.Android.Services
{
    public interface IDroidService
    {
        Context CurrentContext { get; set; }
    }
}

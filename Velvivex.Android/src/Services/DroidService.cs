using Android.Content;

namespace Velvivex.Android.Services
{
    /// <summary>
    /// Holds the activity on screen. BaseView sets it as screens come and go; the services that show
    /// dialogs or start intents act on it.
    /// </summary>
    public class DroidService : IDroidService
    {
        public Context CurrentContext { get; set; }
    }
}

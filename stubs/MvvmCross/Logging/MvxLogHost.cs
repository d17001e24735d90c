// Stand-in for MvvmCross.Logging.MvxLogHost of MvvmCross 9.0: the default logger, taken from the
// setup's log factory (null until a factory is given).
using Microsoft.Extensions.Logging;

namespace MvvmCross.Logging
{
    public static class MvxLogHost
    {
        public static ILogger Default { get; set; }
    }
}

/*
 * MvvmCross messenger payload that announces an AppState value. The value is fixed at
 * construction, and the base class records the sender.
 */
using MvvmCross.Plugin.Messenger;

namespace Velvivex.Core.Messengers
{
    public class ChangeAppStateMessage : MvxMessage
    {
        public AppState AppState { get; private set; }

        public ChangeAppStateMessage(object sender, AppState appstate) : base(sender)
        {
            AppState = appstate;
        }
    }
}

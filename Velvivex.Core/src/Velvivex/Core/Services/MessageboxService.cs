/*
 * Declares alerts, choice dialogs and toasts, with enums for option style and dialog placement.
 */
using System;

namespace velvivex.core.Services
{
	public interface IMessageboxService
	{
		void Show(string title, string message);

        /// <summary>
        /// The awaitable form returns an int, while the callback overload reports the choice
        /// through actions and is cancellable by default.
        /// </summary>
        System.Threading.Tasks.Task<int> ShowOptions(string title, string message, MessageboxShowType showType, params MessageboxOption[] options);

        void ShowOptions(string title, string message, string cancelText, Action cancelAction, string okText, Action okAction, bool cancellable = true);

        void ShowToast(string message, int timeoutMs = 1500);
    }

	public enum MessageboxOptionType
	{
		Default,
		Cancel,
		Destruction
	}

    public enum MessageboxShowType
    {
        Center,
        Bottom
    }
}

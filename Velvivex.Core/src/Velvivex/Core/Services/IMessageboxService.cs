/*
 * Declares user dialogs: a plain alert, an awaited choice among MessageboxOption values, a
 * two-button dialog driven by callbacks, and a timed toast.
 */
using System;
using System.Threading.Tasks;

namespace Velvivex.Core.Services
{
    public interface IMessageboxService
    {
        void Show(string title, string message);
        /// <summary>
        /// The choice comes back as an awaited int, so the caller needs no callbacks here, unlike
        /// the overload below.
        /// </summary>
        Task<int> ShowOptions(string title, string message, MessageboxShowType showType, params MessageboxOption[] options);
        void ShowOptions(string title, string message, string negativeButtonText, Action negativeButtonAction, string positiveButtonText, Action positiveButtonAction, bool cancellable = true);
        /// <summary>
        /// Timeout is in milliseconds.
        /// </summary>
        void ShowToast(string message, int timeoutMs = 1500);
    }

    public enum MessageboxShowType
    {
        Center,
        Bottom
    }

    public enum MessageboxOptionType
    {
        Default,
        Cancel,
        Destruction
    }
}

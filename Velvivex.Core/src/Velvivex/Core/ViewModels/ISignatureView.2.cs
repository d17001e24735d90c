/*
 * Signature pad hooks: clear the pad, and get the drawn signature as a string asynchronously.
 */
using velvivex.core.Models;
using velvivex.core.Services;
using velvivex.core.Messengers;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using System.Net.Http;
using System.Threading.Tasks;
using velvivex.core.Helpers;

namespace velvivex.core.ViewModels
{
    public interface ISignatureView
    {
        void ClearPad();
        Task<string> GetSignature();
    }
}

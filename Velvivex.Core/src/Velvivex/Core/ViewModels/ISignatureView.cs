/*
 * Signature pad hooks: clear the pad, clear another pad chosen by an int, and asynchronously fetch
 * a signature chosen by an int.
 */
using System.Threading.Tasks;

namespace Velvivex.Core.ViewModels
{
    public interface ISignatureView
    {
        void ClearPad();
        void ClearAdditionalPad(int NoClear);
        Task<string> GetSignature(int NoSignature);
    }
}

/*
 * Declares a show and hide pair for a progress indicator, neither returning a value.
 */
namespace Velvivex.Core.Services
{
    public interface IProgressService
    {
        void ShowProgress();
        void HideProgress();
    }
}

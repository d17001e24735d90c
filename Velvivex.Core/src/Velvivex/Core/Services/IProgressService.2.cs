/*
 * Shows and hides a progress indicator; ShowProgress reports a bool.
 */
namespace velvivex.core.Services
{
	public interface IProgressService
	{
		bool ShowProgress();

		void HideProgress();
	}
}

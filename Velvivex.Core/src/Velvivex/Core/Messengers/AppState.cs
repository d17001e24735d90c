namespace Velvivex.Core.Messengers
{
	/// <summary>
	/// App lifecycle state passed through the messenger.
	/// </summary>
	public enum AppState
	{
		Foreground,
		Background
	}
}

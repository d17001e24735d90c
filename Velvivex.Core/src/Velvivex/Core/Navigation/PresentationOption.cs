namespace Velvivex.Core.Navigation
{
	/// <summary>
	/// How the presenter places the next view on the navigation stack.
	/// </summary>
	public enum PresentationOption
	{
		Default,
		ClearStackAndShow,
		CloseCurrentAndShow,
		BackToPrevious,
		InTabBar
	}
}

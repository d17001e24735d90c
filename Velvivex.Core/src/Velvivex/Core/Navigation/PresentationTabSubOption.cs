namespace Velvivex.Core.Navigation
{
	/// <summary>
	/// Secondary mode for views shown with the InTabBar option.
	/// </summary>
	public enum PresentationTabSubOption
	{
        Default,
        BackTo
	}
}

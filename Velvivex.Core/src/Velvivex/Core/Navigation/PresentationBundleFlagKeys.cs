namespace Velvivex.Core.Navigation
{
	/// <summary>
	/// Bundle key that marks a navigation as using a custom presentation.
	/// </summary>
	public static class PresentationBundleFlagKeys
	{
		public const string CustomPresentation = "CUSTOM_PRESENTATION";
	}
}

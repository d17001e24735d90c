namespace Velvivex.Core.Messengers
{
	/// <summary>
	/// Tells list subscribers how to apply a claim item change.
	/// </summary>
	public enum ClaimItemType
	{
		Add,
		Refresh,
		Delete,
		Replace
	}
}

namespace Velvivex.Core.Messengers
{
    /// <summary>
    /// Generic change kind carried by update messages.
    /// </summary>
    public enum UpdateType
    {
        Add,
        Update,
        Delete,
        Refresh,
    }
}

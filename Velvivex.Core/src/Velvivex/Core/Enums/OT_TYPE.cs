namespace Velvivex.Core.Enums
{
    /// <summary>
    /// Overtime request type as the server sends it; the values are the numeric codes 0 to 3.
    /// </summary>
    public enum OT_TYPE
    {
        Public,
        Overtime,
        Rest,
        Normal
    }
}

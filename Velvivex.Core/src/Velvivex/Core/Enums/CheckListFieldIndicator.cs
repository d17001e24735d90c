namespace Velvivex.Core.Enums
{
    /// <summary>
    /// Value of a checklist item's IsMandatoryField flag.
    /// </summary>
    public enum CheckListFieldIndicator
    {
        Yes = 1
    }
}

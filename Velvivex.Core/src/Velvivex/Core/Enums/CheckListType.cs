namespace Velvivex.Core.Enums
{
    /// <summary>
    /// Checklist item types as the server sends them in CheckListItem.CheckListType (an int?):
    /// 0 and 1 take one chosen response, 2 several, 3 a typed answer kept in Remarks.
    /// </summary>
    public static class CheckListType
    {
        public const int SingleChoice = 0;
        public const int Dropdown = 1;
        public const int Multichoice = 2;
        public const int Textbox = 3;

        // The safety checklist names the same codes this way.
        public const int Text = SingleChoice;
        public const int Numeric = Dropdown;
        public const int MultiSelect = Multichoice;
    }
}

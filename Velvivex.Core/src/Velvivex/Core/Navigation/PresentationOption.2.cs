/*
 * Navigation presentation choices, plus a two-value sub-option for presenting inside tabs.
 */
namespace velvivex.core.Navigation
{    
    public enum PresentationOption
    {
        Default,
        ClearStackAndShow,
        CloseCurrentAndShow,
        BackToPrevious,
        InTabBar
    }

    public enum PresentationTabSubOption
    {
        Default,
        BackTo
    }
}

/*
 * Holds the bundle key string that flags a custom presentation request.
 */
namespace velvivex.core.Navigation
{    
    public static class PresentationBundleFlagKeys
    {
        public const string CustomPresentation = "CUSTOM_PRESENTATION";
    }    
}

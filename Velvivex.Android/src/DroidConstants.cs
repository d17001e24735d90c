/*
 * Holds the pixel bound used for the image loader's cache options.
 */
namespace Velvivex.Android
{
    public class DroidConstants
    {
        public const int MaxImageSize = 500;
    }
}

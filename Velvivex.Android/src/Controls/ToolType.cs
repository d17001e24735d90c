/*
 * Lists five tool kinds: brush, text, eraser, filter and emoji.
 */
namespace Velvivex.Android.Controls
{
    public enum ToolType
    {
        BRUSH,
        TEXT,
        ERASER,
        FILTER,
        EMOJI
    }
}

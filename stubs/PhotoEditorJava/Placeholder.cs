// Placeholder so PhotoEditorJava builds before its Java-side classes land.
namespace PhotoEditorJava
{
    static class Placeholder
    {
    }
}

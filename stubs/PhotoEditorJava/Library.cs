// Stand-in for the Java side of the photo-editor library (the ja.dralazo.photoeditor classes of the aar that
// JA.Dralazo.Photoeditor binds): registers its classes with the Java VM stand-in by their JNI names.
using System.Runtime.CompilerServices;
using Android.Stubs;

namespace PhotoEditorJava
{
    static class Library
    {
        [ModuleInitializer]
        internal static void Register()
        {
            Jni.Register("ja/dralazo/photoeditor/PhotoEditor", typeof(PhotoEditor));
            Jni.Register("ja/dralazo/photoeditor/PhotoEditor$Builder", typeof(PhotoEditorBuilder));
            Jni.Register("ja/dralazo/photoeditor/PhotoEditorImpl", typeof(PhotoEditorImpl));
            Jni.Register("ja/dralazo/photoeditor/PhotoEditorView", typeof(PhotoEditorView));
            Jni.Register("ja/dralazo/photoeditor/DrawingView", typeof(DrawingView));
            Jni.Register("ja/dralazo/photoeditor/SaveSettings", typeof(SaveSettings));
            Jni.Register("ja/dralazo/photoeditor/SaveSettings$Builder", typeof(SaveSettingsBuilder));
            Jni.Register("ja/dralazo/photoeditor/PhotoFilter", typeof(PhotoFilter));
            Jni.Register("ja/dralazo/photoeditor/ViewType", typeof(ViewType));
        }
    }

    // Java enums of the library.
    public enum ViewType
    {
        BRUSH_DRAWING,
        TEXT,
    }

    public enum PhotoFilter
    {
        NONE, AUTO_FIX, BLACK_WHITE, BRIGHTNESS, CONTRAST, CROSS_PROCESS, DOCUMENTARY, DUE_TONE, FILL_LIGHT, FISH_EYE,
        FLIP_HORIZONTAL, FLIP_VERTICAL, GRAIN, GRAY_SCALE, LOMISH, NEGATIVE, POSTERIZE, ROTATE, SATURATE, SEPIA,
        SHARPEN, TEMPERATURE, TINT, VIGNETTE,
    }

    public sealed class SaveSettings
    {
        public bool isTransparencyEnabled;
    }

    public sealed class SaveSettingsBuilder
    {
        readonly SaveSettings settings = new SaveSettings { isTransparencyEnabled = true };

        public SaveSettingsBuilder setTransparencyEnabled(bool transparencyEnabled)
        {
            settings.isTransparencyEnabled = transparencyEnabled;
            return this;
        }

        public SaveSettings build() => settings;
    }
}

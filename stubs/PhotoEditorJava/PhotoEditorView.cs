// Stand-in for ja.dralazo.photoeditor.PhotoEditorView (Java side): the editor's view, holding the source image,
// the text views added on it and, on top, the drawing view.
using Android.Content;
using Android.Util;
using Android.Widget;

namespace PhotoEditorJava
{
    public class PhotoEditorView : RelativeLayout
    {
        public PhotoEditorView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Source = new ImageView(context);
            Drawing = new DrawingView(context);
            AddView(Source);
            AddView(Drawing);
        }

        public ImageView Source { get; }
        public DrawingView Drawing { get; }

        public ImageView getSource() => Source;
    }
}

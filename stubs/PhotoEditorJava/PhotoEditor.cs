// Stand-in for ja.dralazo.photoeditor.PhotoEditor, PhotoEditor$Builder and PhotoEditorImpl (Java side): brush
// (colour, opacity, size), eraser, text added and edited, undo/redo over strokes and texts, and saveAsFile
// writing the composed PNG; the listeners the app gives are called through JNI.
using System;
using System.Collections.Generic;
using System.IO;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Stubs;
using Android.Views;
using Android.Widget;

namespace PhotoEditorJava
{
    public interface PhotoEditor
    {
    }

    public sealed class PhotoEditorBuilder
    {
        public Context context;
        public PhotoEditorView photoEditorView;
        public bool isTextPinchScalable;
        public bool clipSourceImage;

        public PhotoEditorBuilder(Context context, PhotoEditorView photoEditorView)
        {
            this.context = context;
            this.photoEditorView = photoEditorView;
        }

        public PhotoEditorBuilder setPinchTextScalable(bool isTextPinchScalable)
        {
            this.isTextPinchScalable = isTextPinchScalable;
            return this;
        }

        public PhotoEditorImpl build() => new PhotoEditorImpl(this);
    }

    public sealed class PhotoEditorImpl : PhotoEditor
    {
        const string Listener = "Lja/dralazo/photoeditor/ViewType;";
        readonly PhotoEditorView view;
        readonly DrawingView drawing;
        readonly List<object> added = new List<object>();
        readonly List<object> redone = new List<object>();
        object listener;

        public PhotoEditorImpl(PhotoEditorBuilder builder)
        {
            view = builder.photoEditorView;
            drawing = view.Drawing;
            drawing.StrokeStarted += () => Notify("onStartViewChangeListener", "(" + Listener + ")V", ViewType.BRUSH_DRAWING);
            drawing.StrokeDone += stroke =>
            {
                added.Add(stroke);
                redone.Clear();
                Notify("onStopViewChangeListener", "(" + Listener + ")V", ViewType.BRUSH_DRAWING);
                Notify("onAddViewListener", "(" + Listener + "I)V", ViewType.BRUSH_DRAWING, added.Count);
            };
        }

        public void setOnPhotoEditorListener(object onPhotoEditorListener) => listener = onPhotoEditorListener;

        void Notify(string name, string signature, params object[] args)
        {
            if (listener != null)
                Jni.Call(listener, name, signature, args);
        }

        public void setBrushDrawingMode(bool brushDrawingMode)
        {
            drawing.DrawingEnabled = brushDrawingMode;
            drawing.Eraser = false;
        }

        public void setBrushSize(float size) => drawing.Size = size;
        public float getBrushSize() => drawing.Size;
        public void setBrushColor(int color) => drawing.Color = color;
        public int getBrushColor() => drawing.Color;
        public void setOpacity(int opacity) => drawing.Opacity = Math.Clamp(opacity, 0, 100) * 255 / 100;

        public void brushEraser()
        {
            drawing.DrawingEnabled = true;
            drawing.Eraser = true;
        }

        public PhotoFilter Filter { get; private set; }

        public void setFilterEffect(PhotoFilter filterType) => Filter = filterType;

        public void addText(string text, int colorCodeTextView)
        {
            drawing.DrawingEnabled = false;
            var textView = new TextView(view.Context) { Text = text, Id = AppResources.Id("@+id/tvPhotoEditorText") };
            textView.SetTextColor(new Color(colorCodeTextView));
            textView.Click += (s, e) => Notify("onEditTextChangeListener", "(Landroid/view/View;Ljava/lang/String;I)V", textView, textView.Text, textView.CurrentTextColor);
            view.AddView(textView, view.IndexOfChild(drawing));
            added.Add(textView);
            redone.Clear();
            Notify("onAddViewListener", "(" + Listener + "I)V", ViewType.TEXT, added.Count);
        }

        public void editText(View view, string inputText, int colorCode)
        {
            if (view is not TextView textView || textView.Parent != this.view)
                return;
            textView.Text = inputText;
            textView.SetTextColor(new Color(colorCode));
        }

        public bool undo() => Move(added, redone, false, "onRemoveViewListener") && added.Count != 0;

        public bool redo() => Move(redone, added, true, "onAddViewListener") && redone.Count != 0;

        // The last stroke or text of one list goes to the other, shown or hidden, and the listener hears of it.
        bool Move(List<object> from, List<object> to, bool visible, string callback)
        {
            if (from.Count == 0)
                return false;
            var last = from[^1];
            from.RemoveAt(from.Count - 1);
            to.Add(last);
            Show(last, visible);
            Notify(callback, "(" + Listener + "I)V", last is TextView ? ViewType.TEXT : ViewType.BRUSH_DRAWING, added.Count);
            return true;
        }

        void Show(object item, bool visible)
        {
            if (item is TextView textView)
            {
                if (visible)
                    view.AddView(textView, view.IndexOfChild(drawing));
                else
                    view.RemoveView(textView);
            }
            else if (visible)
                drawing.Strokes.Add((DrawingView.Stroke)item);
            else
                drawing.Strokes.Remove((DrawingView.Stroke)item);
        }

        // The source image with the strokes over it and the texts below each other from the top left, as PNG.
        public void saveAsFile(string imagePath, SaveSettings saveSettings, object onSaveListener)
        {
            try
            {
                var source = (view.Source.Drawable as BitmapDrawable)?.Bitmap;
                int width = source?.Width ?? 1080, height = source?.Height ?? 1920;
                var result = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888);
                var canvas = new Canvas(result);
                if (saveSettings?.isTransparencyEnabled == false)
                    canvas.DrawColor(Color.White);
                if (source != null)
                    canvas.DrawBitmap(source, 0, 0, null);
                canvas.DrawBitmap(drawing.Render(width, height), 0, 0, null);
                float y = 0;
                foreach (var item in added)
                    if (item is TextView textView)
                    {
                        var paint = new Paint { AntiAlias = true, TextSize = Math.Max(24, width / 20f), Color = new Color(textView.CurrentTextColor) };
                        y += paint.TextSize * 1.2f;
                        canvas.DrawText(textView.Text, paint.TextSize / 2, y, paint);
                    }
                using (var file = File.Create(imagePath))
                    result.Compress(Bitmap.CompressFormat.Png, 100, file);
                DeviceHost.Loop.Post(() => Jni.Call(onSaveListener, "onSuccess", "(Ljava/lang/String;)V", imagePath));
            }
            catch (Exception e)
            {
                DeviceHost.Loop.Post(() => Jni.Call(onSaveListener, "onFailure", "(Ljava/lang/Exception;)V", new Java.Lang.Exception(e.Message)));
            }
        }
    }
}

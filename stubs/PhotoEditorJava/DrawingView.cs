// Stand-in for ja.dralazo.photoeditor.DrawingView (Java side): while drawing is on, each finger stroke becomes
// a path with the brush's colour, opacity and size (or an eraser path), in image pixels.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Views;

namespace PhotoEditorJava
{
    public class DrawingView : View
    {
        public sealed class Stroke
        {
            public Path Path = new Path();
            public Paint Paint;
            public List<PointF> Points = new List<PointF>();
        }

        Stroke current;

        public DrawingView(Context context) : base(context)
        {
        }

        public bool DrawingEnabled { get; set; }
        public int Color = Android.Graphics.Color.Black;
        public int Opacity = 255;
        public float Size = 25f;
        public bool Eraser;
        public List<Stroke> Strokes { get; } = new List<Stroke>();

        // The editor hears each stroke that ends.
        public event Action<Stroke> StrokeDone;
        public event Action StrokeStarted;

        public override bool OnTouchEvent(MotionEvent e)
        {
            if (!DrawingEnabled)
                return false;
            float x = e.GetX(), y = e.GetY();
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    var paint = new Paint { AntiAlias = true, StrokeWidth = Size, Color = new Color(Color) };
                    paint.Alpha = Opacity;
                    paint.SetStyle(Paint.Style.Stroke);
                    if (Eraser)
                        paint.SetXfermode(new PorterDuffXfermode(PorterDuff.Mode.Clear));
                    current = new Stroke { Paint = paint };
                    current.Path.MoveTo(x, y);
                    current.Points.Add(new PointF(x, y));
                    Strokes.Add(current);
                    StrokeStarted?.Invoke();
                    break;
                case MotionEventActions.Move:
                case MotionEventActions.Up:
                    if (current == null)
                        return false;
                    current.Path.LineTo(x, y);
                    current.Points.Add(new PointF(x, y));
                    if (e.Action == MotionEventActions.Up)
                    {
                        var done = current;
                        current = null;
                        StrokeDone?.Invoke(done);
                    }
                    break;
                case MotionEventActions.Cancel:
                    current = null;
                    break;
            }
            return true;
        }

        // The strokes on a transparent layer; an eraser stroke clears what was drawn before it.
        public Bitmap Render(int width, int height)
        {
            var layer = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888);
            var canvas = new Canvas(layer);
            foreach (var s in Strokes)
                if (s.Points.Count == 1)
                    canvas.DrawCircle(s.Points[0].X, s.Points[0].Y, s.Paint.StrokeWidth / 2, s.Paint);
                else
                    canvas.DrawPath(s.Path, s.Paint);
            return layer;
        }
    }
}

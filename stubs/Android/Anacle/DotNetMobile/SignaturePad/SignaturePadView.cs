// Stand-in for the signature pad control (SignaturePad): finger strokes are kept; GetImage draws them on a
// bitmap (SkiaSharp) of the strokes' extent; Clear forgets them.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Anacle.DotNetMobile.SignaturePad
{
    public class SignaturePadView : RelativeLayout
    {
        readonly List<List<PointF>> strokes = new List<List<PointF>>();

        /// <summary>
        /// Adds no child views, unlike the library's pad, which lays out its drawing canvas,
        /// signature line, caption and Clear label; the text and colour properties below are only
        /// stored.
        /// </summary>
        public SignaturePadView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public Color StrokeColor { get; set; } = Color.Black;
        public float StrokeWidth { get; set; } = 2f;
        public Color SignatureLineColor { get; set; } = Color.Black;
        public string SignaturePromptText { get; set; } = "X";
        public string CaptionText { get; set; } = "Sign here";
        public string ClearLabelText { get; set; } = "Clear";
        public IReadOnlyList<IReadOnlyList<PointF>> Strokes => strokes;

        public override bool OnTouchEvent(MotionEvent e)
        {
            var point = new PointF(e.GetX(), e.GetY());
            if (e.Action == MotionEventActions.Down)
                strokes.Add(new List<PointF> { point });
            else if (strokes.Count > 0 && e.Action != MotionEventActions.Cancel)
                strokes[^1].Add(point);
            return true;
        }

        public void Clear() => strokes.Clear();

        public Bitmap GetImage(ImageConstructionSettings settings)
        {
            var points = strokes.SelectMany(s => s).ToList();
            int width = points.Count == 0 ? 1 : (int)Math.Ceiling(points.Max(p => p.X) + StrokeWidth) + 1;
            int height = points.Count == 0 ? 1 : (int)Math.Ceiling(points.Max(p => p.Y) + StrokeWidth) + 1;
            var bitmap = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888);
            var canvas = new Canvas(bitmap);
            canvas.DrawColor(settings?.BackgroundColor ?? Color.Transparent);
            var paint = new Paint { Color = settings?.StrokeColor ?? StrokeColor, StrokeWidth = StrokeWidth, AntiAlias = true };
            paint.SetStyle(Paint.Style.Stroke);
            foreach (var stroke in strokes)
            {
                var path = new Path();
                path.MoveTo(stroke[0].X, stroke[0].Y);
                foreach (var p in stroke.Skip(1))
                    path.LineTo(p.X, p.Y);
                if (stroke.Count == 1)
                    canvas.DrawCircle(stroke[0].X, stroke[0].Y, StrokeWidth / 2, paint);
                canvas.DrawPath(path, paint);
            }
            return bitmap;
        }
    }

    public class ImageConstructionSettings
    {
        public Color? BackgroundColor { get; set; }
        public Color? StrokeColor { get; set; }
    }
}

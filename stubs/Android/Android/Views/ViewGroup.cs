// Stand-in for Android.Views.ViewGroup of .NET for Android: children kept in order; a touch goes to the
// topmost visible child that takes it, unless the group intercepts it.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public abstract class ViewGroup : View, IViewParent
    {
        readonly List<View> children = new List<View>();
        View touchTarget;
        bool intercepting;

        protected ViewGroup(Context context) : base(context)
        {
        }

        protected ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public int ChildCount => children.Count;
        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;
        public int IndexOfChild(View child) => children.IndexOf(child);

        public void AddView(View child) => AddView(child, -1, child.LayoutParameters);
        public void AddView(View child, int index) => AddView(child, index, child.LayoutParameters);
        public void AddView(View child, LayoutParams @params) => AddView(child, -1, @params);

        public virtual void AddView(View child, int index, LayoutParams @params)
        {
            // Android throws IllegalStateException with this message; here it is a plain
            // Java.Lang.Exception.
            if (child.Parent != null)
                throw new Java.Lang.Exception("The specified child already has a parent. You must call removeView() on the child's parent first.");
            child.LayoutParameters = @params ?? new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
            child.Parent = this;
            children.Insert(index < 0 ? children.Count : index, child);
        }

        public virtual void RemoveView(View view)
        {
            if (children.Remove(view))
                view.Parent = null;
        }

        public virtual void RemoveAllViews()
        {
            foreach (var c in children)
                c.Parent = null;
            children.Clear();
        }

        public virtual LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        public override View FindViewById(int id)
        {
            if (base.FindViewById(id) is View self)
                return self;
            foreach (var c in children)
                if (c.FindViewById(id) is View v)
                    return v;
            return null;
        }

        public virtual bool OnInterceptTouchEvent(MotionEvent ev) => false;

        public override bool DispatchTouchEvent(MotionEvent e)
        {
            if (e.Action == MotionEventActions.Down)
            {
                touchTarget = null;
                intercepting = false;
            }
            if (!intercepting && OnInterceptTouchEvent(e))
            {
                intercepting = true;
                touchTarget?.DispatchTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Cancel, e.GetX(), e.GetY(), 0));
                touchTarget = null;
            }
            if (intercepting)
                return base.DispatchTouchEvent(e);
            if (e.Action == MotionEventActions.Down)
                for (int i = children.Count - 1; i >= 0; i--)
                    if (children[i].Visibility == ViewStates.Visible && children[i].DispatchTouchEvent(e))
                    {
                        touchTarget = children[i];
                        return true;
                    }
            return touchTarget != null ? touchTarget.DispatchTouchEvent(e) : base.DispatchTouchEvent(e);
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public LayoutParams(Context c, IAttributeSet attrs)
            {
                Width = Size(attrs?.GetAttributeValue(AndroidNs, "layout_width"));
                Height = Size(attrs?.GetAttributeValue(AndroidNs, "layout_height"));
            }

            /// <summary>
            /// Unlike Android, dp and sp are not scaled by density ("16dp" gives 16), and a missing
            /// or unreadable size gives WrapContent instead of an exception.
            /// </summary>
            static int Size(string value) => value switch
            {
                "match_parent" or "fill_parent" => MatchParent,
                null or "wrap_content" => WrapContent,
                _ => int.TryParse(value.TrimEnd('d', 'p', 'x', 's'), out var n) ? n : WrapContent,
            };

            public int Width { get; set; }
            public int Height { get; set; }
        }
    }
}

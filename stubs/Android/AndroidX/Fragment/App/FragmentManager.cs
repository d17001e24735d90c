// Stand-in for AndroidX.Fragment.App.FragmentManager (Xamarin.AndroidX.Fragment): the fragments of an activity
// (or of a parent fragment), their back stack, and the <fragment> elements of layouts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Runtime;
using Android.Stubs;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace AndroidX.Fragment.App
{
    public class FragmentManager : Java.Lang.Object
    {
        internal static Fragment creating;
        readonly FragmentActivity activity;
        readonly Fragment parent;
        readonly List<Fragment> added = new List<Fragment>();
        readonly Stack<FragmentTransaction> backStack = new Stack<FragmentTransaction>();
        int state;

        internal FragmentManager(FragmentActivity activity, Fragment parent)
        {
            this.activity = activity;
            this.parent = parent;
            state = parent?.state ?? 0;
        }

        public IList<Fragment> Fragments => added.ToList();

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);
        /// <summary>
        /// Only fragments now added are searched; AndroidX also finds a fragment that was removed
        /// but is still kept on the back stack.
        /// </summary>
        public Fragment FindFragmentByTag(string tag) => added.LastOrDefault(f => f.Tag == tag);
        public Fragment FindFragmentById(int id) => added.LastOrDefault(f => f.Id == id);

        public bool PopBackStackImmediate()
        {
            // Commits not yet carried out are not run first here; AndroidX's popBackStackImmediate
            // executes pending transactions before popping.
            if (backStack.Count == 0)
                return false;
            backStack.Pop().Reverse();
            return true;
        }

        internal void PushBackStack(FragmentTransaction transaction) => backStack.Push(transaction);

        View HostView => parent != null ? parent.View : activity.Window.DecorView;

        internal void Add(Fragment f, int containerId, string tag, ViewGroup container = null)
        {
            if (containerId != 0)
                container ??= HostView?.FindViewById(containerId) as ViewGroup
                    ?? throw new Java.Lang.Exception("No view found for id 0x" + containerId.ToString("x") + " (" + AppResources.Name(containerId) + ") for fragment " + f.GetType().Name);
            f.manager = this;
            f.activity = activity;
            f.ParentFragment = parent;
            f.Id = containerId;
            f.Tag = tag ?? f.Tag;
            added.Add(f);
            if (f.state == 0)
                f.Create();
            f.CreateView(container);
            f.MoveTo(state);
        }

        // Off the screen; kept (view destroyed) when the back stack can bring it back.
        internal void Remove(Fragment f, bool keep)
        {
            if (!added.Remove(f))
                return;
            if (keep)
            {
                f.MoveTo(1);
                f.DestroyView();
            }
            else
                f.Destroy();
            f.manager = null;
        }

        internal IEnumerable<Fragment> In(int containerId) => added.Where(f => f.Id == containerId).ToList();

        // The host's lifecycle reached `target` (0 destroyed, 1 created, 2 started, 3 resumed).
        internal void Dispatch(int target)
        {
            state = target;
            foreach (var f in added.ToList())
                if (target == 0)
                    f.Destroy();
                else
                    f.MoveTo(target);
        }

        // A <fragment android:name="..." android:id="..."/> element: the fragment joins the manager of the
        // fragment whose view is being made (or the activity's), inside a frame with the element's id.
        internal static View Inflate(Context context, IAttributeSet attrs)
        {
            var name = attrs.GetAttributeValue(View.AndroidNs, "name") ?? attrs.GetAttributeValue(null, "class");
            var type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch { return Type.EmptyTypes; } })
                .Where(t => typeof(Fragment).IsAssignableFrom(t))
                .FirstOrDefault(t => t.GetCustomAttribute<RegisterAttribute>(false)?.Name.Replace('/', '.') == name || string.Equals(t.FullName, name, StringComparison.OrdinalIgnoreCase))
                ?? throw new InflateException("Binary XML: Error inflating class fragment " + name);
            var manager = creating?.ChildFragmentManager ?? ((FragmentActivity)context).SupportFragmentManager;
            // The fragment's view ends up inside an extra FrameLayout that carries the element's
            // id and attributes; AndroidX returns the fragment's own view and gives it that id.
            var frame = new FrameLayout(context, attrs);
            manager.Add((Fragment)Activator.CreateInstance(type), frame.Id, attrs.GetAttributeValue(View.AndroidNs, "tag"), frame);
            return frame;
        }
    }
}

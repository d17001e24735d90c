// Stand-in for AndroidX.Fragment.App.Fragment (Xamarin.AndroidX.Fragment): a piece of an activity whose
// lifecycle its FragmentManager drives in Android's order (attach, create, create view, start, resume and back).
using System;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;

namespace AndroidX.Fragment.App
{
    public class Fragment : Java.Lang.Object
    {
        FragmentManager child;
        internal FragmentManager manager;
        internal FragmentActivity activity;
        internal bool created;
        internal int state;

        public Fragment()
        {
        }

        public FragmentActivity Activity => activity;
        public Bundle Arguments { get; set; }
        public FragmentManager FragmentManager => manager;
        public FragmentManager ChildFragmentManager => child ??= new FragmentManager(activity, this);
        public Fragment ParentFragment { get; internal set; }
        /// <summary>
        /// Before the fragment is attached this throws NullReferenceException; AndroidX throws
        /// IllegalStateException saying the fragment is not attached to a context.
        /// </summary>
        public Resources Resources => activity.Resources;
        public View View { get; internal set; }
        public string Tag { get; internal set; }
        public int Id { get; internal set; }
        public bool RetainInstance { get; set; }
        /// <summary>
        /// True here for any created fragment that has left its manager, including a removed one;
        /// AndroidX's isDetached is true only after a detach transaction.
        /// </summary>
        public bool IsDetached => manager == null && created;

        public virtual void OnAttach(Context context) { }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
        public virtual void OnDetach() { }

        internal void Create()
        {
            created = true;
            OnAttach(activity);
            OnCreate(null);
            state = 1;
        }

        internal virtual void CreateView(ViewGroup container)
        {
            var previous = FragmentManager.creating;
            FragmentManager.creating = this;
            try
            {
                View = OnCreateView(activity.LayoutInflater, container, null);
            }
            finally
            {
                FragmentManager.creating = previous;
            }
            if (View == null)
                return;
            if (View.Parent == null)
                container?.AddView(View);
            OnViewCreated(View, null);
        }

        internal virtual void DestroyView()
        {
            if (View == null)
                return;
            (View.Parent as ViewGroup)?.RemoveView(View);
            OnDestroyView();
            View = null;
        }

        internal virtual void Start()
        {
            OnStart();
            state = 2;
            child?.Dispatch(2);
        }

        internal virtual void Stop()
        {
            child?.Dispatch(1);
            OnStop();
            state = 1;
        }

        // Up or down to `target` (1 created, 2 started, 3 resumed).
        internal void MoveTo(int target)
        {
            while (state < target)
                if (state == 1)
                    Start();
                else
                {
                    OnResume();
                    state = 3;
                    child?.Dispatch(3);
                }
            while (state > Math.Max(target, 1))
                if (state == 3)
                {
                    child?.Dispatch(2);
                    OnPause();
                    state = 2;
                }
                else
                    Stop();
        }

        internal void Destroy()
        {
            MoveTo(1);
            DestroyView();
            child?.Dispatch(0);
            OnDestroy();
            OnDetach();
            state = 0;
        }
    }
}

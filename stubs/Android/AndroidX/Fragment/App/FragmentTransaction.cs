// Stand-in for AndroidX.Fragment.App.FragmentTransaction (Xamarin.AndroidX.Fragment): Commit hands it to the
// device (DeviceHost.Current.Commit), which runs it (Run) now or on the UI loop; a transaction added to the back
// stack is undone by PopBackStack.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Stubs;

namespace AndroidX.Fragment.App
{
    public class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManager manager;
        readonly List<Action> ops = new List<Action>();
        readonly List<Fragment> addedFragments = new List<Fragment>();
        readonly List<(Fragment Fragment, int ContainerId)> removedFragments = new List<(Fragment, int)>();
        bool ran;

        internal FragmentTransaction(FragmentManager manager)
        {
            this.manager = manager;
        }

        public string BackStackName { get; private set; }
        public bool IsAddedToBackStack { get; private set; }

        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) => Op(() =>
        {
            manager.Add(fragment, containerViewId, tag);
            addedFragments.Add(fragment);
        });

        public FragmentTransaction Add(Fragment fragment, string tag) => Add(0, fragment, tag);

        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag) => Op(() =>
        {
            foreach (var f in manager.In(containerViewId))
                RemoveNow(f);
            manager.Add(fragment, containerViewId, tag);
            addedFragments.Add(fragment);
        });

        public FragmentTransaction Remove(Fragment fragment) => Op(() => RemoveNow(fragment));

        void RemoveNow(Fragment f)
        {
            removedFragments.Add((f, f.Id));
            manager.Remove(f, IsAddedToBackStack);
        }

        public FragmentTransaction AddToBackStack(string name)
        {
            IsAddedToBackStack = true;
            BackStackName = name;
            return this;
        }

        /// <summary>
        /// The animations are ignored here; AndroidX plays them when the transaction runs and when
        /// it is popped.
        /// </summary>
        public FragmentTransaction SetCustomAnimations(int enter, int exit, int popEnter, int popExit) => this;

        FragmentTransaction Op(Action op)
        {
            ops.Add(op);
            return this;
        }

        public int Commit()
        {
            DeviceHost.Current.Commit(this);
            // Always 0 here; AndroidX returns the back stack entry's id after AddToBackStack and a
            // negative number otherwise.
            return 0;
        }

        /// <summary>
        /// A transaction added to the back stack is run anyway here; AndroidX's commitNow throws
        /// IllegalStateException for it.
        /// </summary>
        public void CommitNow() => Run();

        // Carries the transaction out (the device calls this for a committed transaction).
        public void Run()
        {
            if (ran)
                return;
            ran = true;
            foreach (var op in ops)
                op();
            if (IsAddedToBackStack)
                manager.PushBackStack(this);
        }

        internal void Reverse()
        {
            foreach (var f in addedFragments.AsEnumerable().Reverse())
                manager.Remove(f, false);
            foreach (var (f, containerId) in removedFragments)
                manager.Add(f, containerId, f.Tag);
        }
    }
}

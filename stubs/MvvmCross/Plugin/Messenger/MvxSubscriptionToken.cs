// Stand-in for MvvmCross.Plugin.Messenger.MvxSubscriptionToken of MvvmCross 9.0: identifies a
// subscription; disposing it unsubscribes.
using System;

namespace MvvmCross.Plugin.Messenger
{
    public sealed class MvxSubscriptionToken : IDisposable
    {
        private readonly Action mDispose;

        public MvxSubscriptionToken(Guid id, Action dispose)
        {
            Id = id;
            mDispose = dispose;
        }

        public Guid Id { get; }

        public void Dispose() => mDispose();
    }
}

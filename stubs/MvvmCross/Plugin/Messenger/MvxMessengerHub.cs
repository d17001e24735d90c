// Stand-in for MvvmCross.Plugin.Messenger.MvxMessengerHub of MvvmCross 9.0: delivers each message to
// the subscribers of its type on the main thread; keeps the last sticky message of each type and hands it to
// later subscribers.
using System;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Base;

namespace MvvmCross.Plugin.Messenger
{
    public class MvxMessengerHub : IMvxMessenger
    {
        private sealed class Subscription
        {
            public Guid Id;
            public Type MessageType;
            public Action<MvxMessage> Deliver;
        }

        private readonly List<Subscription> mSubscriptions = new List<Subscription>();
        private readonly Dictionary<Type, MvxMessage> mSticky = new Dictionary<Type, MvxMessage>();
        private readonly object mLock = new object();

        /// <summary>
        /// This stub holds the delivery action strongly, and it stays until the subscription is
        /// unsubscribed. MvvmCross instead holds it weakly by default, so a subscription there
        /// lasts only while its token is kept.
        /// </summary>
        public MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction) where TMessage : MvxMessage
            => Add(deliveryAction);

        public void Unsubscribe<TMessage>(MvxSubscriptionToken subscriptionId) where TMessage : MvxMessage
        {
            if (subscriptionId != null)
                Remove(subscriptionId.Id);
        }

        public void Publish<TMessage>(TMessage message) where TMessage : MvxMessage => Publish(message, false);

        public void Publish<TMessage>(TMessage message, bool isSticky) where TMessage : MvxMessage
        {
            List<Subscription> targets;
            lock (mLock)
            {
                if (isSticky)
                    mSticky[typeof(TMessage)] = message;
                targets = mSubscriptions.Where(s => s.MessageType == typeof(TMessage)).ToList();
            }
            foreach (var subscription in targets)
                Deliver(subscription, message);
        }

        private MvxSubscriptionToken Add<TMessage>(Action<TMessage> deliveryAction) where TMessage : MvxMessage
        {
            var subscription = new Subscription
            {
                Id = Guid.NewGuid(),
                MessageType = typeof(TMessage),
                Deliver = message => deliveryAction((TMessage)message),
            };
            MvxMessage sticky;
            lock (mLock)
            {
                mSubscriptions.Add(subscription);
                mSticky.TryGetValue(typeof(TMessage), out sticky);
            }
            if (sticky != null)
                Deliver(subscription, sticky);
            return new MvxSubscriptionToken(subscription.Id, () => Remove(subscription.Id));
        }

        private void Remove(Guid id)
        {
            lock (mLock)
                mSubscriptions.RemoveAll(s => s.Id == id);
        }

        private static void Deliver(Subscription subscription, MvxMessage message)
            => MvxInlineMainThreadDispatcher.Current.ExecuteOnMainThreadAsync(() => subscription.Deliver(message));
    }
}

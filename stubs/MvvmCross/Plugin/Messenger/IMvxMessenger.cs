// Stand-in for MvvmCross.Plugin.Messenger.IMvxMessenger of MvvmCross 9.0: the calls the app makes.
using System;

namespace MvvmCross.Plugin.Messenger
{
    public interface IMvxMessenger
    {
        MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction) where TMessage : MvxMessage;
        void Unsubscribe<TMessage>(MvxSubscriptionToken subscriptionId) where TMessage : MvxMessage;
        void Publish<TMessage>(TMessage message) where TMessage : MvxMessage;
        void Publish<TMessage>(TMessage message, bool isSticky) where TMessage : MvxMessage;
    }
}

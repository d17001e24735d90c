/*
 * MvvmCross messenger payload that describes a change to a claim item. It carries the item, the
 * kind of change as a ClaimItemType, and optionally the child view model and the previous item.
 * All values are set once in the constructor, and the optional ones stay null when omitted.
 */
using System;
using Velvivex.Core.Models;
using Velvivex.Core.ViewModels.Items;
using MvvmCross.Plugin.Messenger;

namespace Velvivex.Core.Messengers
{
    public class ClaimItemMessage : MvxMessage
    {
        public ClaimItemType Type { get; private set; }
        public ClaimItem Item { get; private set; }

        public ChildClaimItemViewModel ItemVM { get; private set; }

        public ClaimItem OldItem { get; private set; }

        public ClaimItemMessage(object sender, ClaimItem item, ClaimItemType type, ChildClaimItemViewModel itemVM = null, ClaimItem oldItem = null) : base(sender)
        {
            Item = item;
            OldItem = oldItem;
            Type = type;

            ItemVM = itemVM;
        }
    }
}

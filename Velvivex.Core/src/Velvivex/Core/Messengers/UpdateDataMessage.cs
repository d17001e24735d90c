/*
 * Generic MvvmCross messenger payload that carries data of type T tagged with an UpdateType. Data
 * and Type are fixed at construction, and Data defaults to default(T). HasProgress starts true
 * and, like MetaData, can be changed afterwards.
 */
using MvvmCross.Plugin.Messenger;
using System;

namespace Velvivex.Core.Messengers
{
    public class UpdateDataMessage<T> : MvxMessage
    {
        public T Data { get; private set; }
        public UpdateType Type { get; private set; }

        public bool HasProgress { get; set; }

        public string MetaData { get; set; }

        public UpdateDataMessage(object sender, UpdateType type, T data = default(T), string metaData = null) : base(sender)
        {
            Data = data;
            Type = type;
            HasProgress = true;
            MetaData = metaData;
        }
    }
}

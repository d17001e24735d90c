// Stand-in for Com.Nostra13.Universalimageloader.Core.Assist.QueueProcessingType (Universal Image Loader binding).
namespace Com.Nostra13.Universalimageloader.Core.Assist
{
    public enum QueueProcessingType
    {
        Fifo,
    }
}

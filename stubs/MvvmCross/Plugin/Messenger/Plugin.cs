// Stand-in for MvvmCross.Plugin.Messenger.Plugin of MvvmCross 9.0: loading it registers the
// messenger hub.
namespace MvvmCross.Plugin.Messenger
{
    public class Plugin : IMvxPlugin
    {
        public void Load()
        {
            Mvx.IoCProvider.RegisterSingleton<IMvxMessenger>(new MvxMessengerHub());
        }
    }
}

// Stand-in for Android.Database.DataSetObserver of .NET for Android (Mono.Android).
namespace Android.Database
{
    public abstract class DataSetObserver : Java.Lang.Object
    {
        public virtual void OnChanged()
        {
        }
    }
}

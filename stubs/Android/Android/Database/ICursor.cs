// Stand-in for Android.Database.ICursor of .NET for Android (Mono.Android).
using Android.Runtime;

namespace Android.Database
{
    public interface ICursor : IJavaObject
    {
        bool MoveToFirst();
        int GetColumnIndex(string columnName);
        string GetString(int columnIndex);
        void Close();
    }
}

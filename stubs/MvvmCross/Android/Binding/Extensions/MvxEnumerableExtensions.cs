// Stand-in for MvvmCross.Binding.Extensions.MvxEnumerableExtensions of MvvmCross 9.0: counting and indexing a
// plain IEnumerable (a list's ItemsSource).
using System.Collections;

namespace MvvmCross.Binding.Extensions
{
    public static class MvxEnumerableExtensions
    {
        public static int Count(this IEnumerable items)
        {
            if (items == null)
                return 0;
            if (items is ICollection collection)
                return collection.Count;
            int count = 0;
            foreach (var _ in items)
                count++;
            return count;
        }

        public static object ElementAt(this IEnumerable items, int position)
        {
            if (items is IList list)
                return position >= 0 && position < list.Count ? list[position] : null;
            int i = 0;
            foreach (var item in items ?? new object[0])
                if (i++ == position)
                    return item;
            return null;
        }

        public static int GetPosition(this IEnumerable items, object item)
        {
            int i = 0;
            foreach (var candidate in items ?? new object[0])
            {
                if (Equals(candidate, item))
                    return i;
                i++;
            }
            return -1;
        }
    }
}

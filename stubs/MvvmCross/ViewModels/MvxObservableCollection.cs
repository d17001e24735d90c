// Stand-in for MvvmCross.ViewModels.MvxObservableCollection<T> of MvvmCross 9.0: an observable
// collection that adds a range with one change event.
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Collections.ObjectModel;

namespace MvvmCross.ViewModels
{
    public class MvxObservableCollection<T> : ObservableCollection<T>
    {
        public MvxObservableCollection()
        {
        }

        public void AddRange(IEnumerable<T> items)
        {
            var added = items.ToList();
            if (added.Count == 0)
                return;
            var start = Count;
            foreach (var item in added)
                Items.Add(item);
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, added, start));
        }
    }
}

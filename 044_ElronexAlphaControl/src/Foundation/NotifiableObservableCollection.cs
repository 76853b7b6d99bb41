using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Elronex.AlphaControl.Foundation
{
    /// <summary>
    /// Observable collection that can announce an item as removed or added without moving it, so
    /// views sorting, grouping or filtering on the item's values place it again.
    /// </summary>
    public class NotifiableObservableCollection<T> : ObservableCollection<T>
    {
        public void DoNotifyCollectionChangeRemove(T item, int index)
        {
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index));
        }

        public void DoNotifyCollectionChangeAdd(T item, int index)
        {
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index));
        }
    }
}

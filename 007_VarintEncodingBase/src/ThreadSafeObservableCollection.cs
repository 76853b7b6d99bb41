/*
 * ObservableCollection whose mutations run on the dispatcher of the thread that created it, at
 * DataBind priority, each inside the write side of a ReaderWriterLockSlim. Calls from other
 * threads block in Dispatcher.Invoke until the change is applied, and ToSyncArray snapshots the
 * items from any thread under the read lock. Out-of-range insert, move and remove requests are
 * dropped silently instead of throwing.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows.Threading;

namespace VarintEncodingBase
{
    public class ThreadSafeObservableCollection<T> : ObservableCollection<T>, IDisposable
    {
        private readonly Dispatcher dispatcher;
        /// <summary>
        /// The base raises CollectionChanged while the write lock is held; under the default
        /// no-recursion policy a handler calling ToSyncArray on that thread throws
        /// LockRecursionException.
        /// </summary>
        private readonly ReaderWriterLockSlim writerLockSlim;

        public ThreadSafeObservableCollection()
        {
            // CurrentDispatcher creates a dispatcher for this thread if it has none, so construct
            // the collection on the thread whose bindings observe it.
            dispatcher = Dispatcher.CurrentDispatcher;
            writerLockSlim = new ReaderWriterLockSlim();
        }

        protected override void ClearItems()
        {
            dispatcher.InvokeIfRequired(() =>
            {
                writerLockSlim.EnterWriteLock();
                try
                {
                    base.ClearItems();
                }
                finally
                {
                    writerLockSlim.ExitWriteLock();
                }
            }, DispatcherPriority.DataBind);
        }

        protected override void InsertItem(int index, T item)
        {
            dispatcher.InvokeIfRequired(() =>
            {
                // An index equal to Count appends; anything larger is ignored rather than
                // throwing.
                if (index > Count) return;
                writerLockSlim.EnterWriteLock();
                try
                {
                    base.InsertItem(index, item);
                }
                finally
                {
                    writerLockSlim.ExitWriteLock();
                }
            }, DispatcherPriority.DataBind);
        }

        protected override void MoveItem(int oldIndex, int newIndex)
        {
            dispatcher.InvokeIfRequired(() =>
            {
                int currentCount;
                writerLockSlim.EnterReadLock();
                currentCount = Count;
                writerLockSlim.ExitReadLock();
                // Count is read under the read lock and released before the write lock is taken,
                // because this lock cannot move from read to write; a move to the same index is
                // skipped.
                if (oldIndex >= currentCount || newIndex >= currentCount || oldIndex == newIndex)
                    return;
                writerLockSlim.EnterWriteLock();
                try
                {
                    base.MoveItem(oldIndex, newIndex);
                }
                finally
                {
                    writerLockSlim.ExitWriteLock();
                }
            }, DispatcherPriority.DataBind);
        }

        protected override void RemoveItem(int index)
        {
            dispatcher.InvokeIfRequired(() =>
            {
                // Indexes at or past Count are ignored; negative ones still reach the base and
                // throw.
                if (index >= Count)
                    return;
                writerLockSlim.EnterWriteLock();
                try
                {
                    base.RemoveItem(index);
                }
                finally
                {
                    writerLockSlim.ExitWriteLock();
                }
            }, DispatcherPriority.DataBind);
        }

        protected override void SetItem(int index, T item)
        {
            dispatcher.InvokeIfRequired(() =>
            {
                writerLockSlim.EnterWriteLock();
                try
                {
                    base.SetItem(index, item);
                }
                finally
                {
                    writerLockSlim.ExitWriteLock();
                }
            }, DispatcherPriority.DataBind);
        }

        public T[] ToSyncArray()
        {
            // Runs on the calling thread, not the dispatcher; the read lock keeps mutations out
            // while Count and CopyTo produce a consistent copy.
            writerLockSlim.EnterReadLock();
            try
            {
                var clone = new T[Count];
                CopyTo(clone, 0);
                return clone;
            }
            finally
            {
                writerLockSlim.ExitReadLock();
            }
        }

        #region Dispose

        /// <summary>
        /// Disposes the lock only once; afterwards any mutation or ToSyncArray call uses a disposed
        /// lock.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    writerLockSlim.Dispose();
                }
            }
            disposed = true;
        }
        bool disposed;
        
        public void Dispose()
        {
            Dispose(true);
        }

        #endregion

    }
}

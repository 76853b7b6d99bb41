namespace Elronex.Library
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Collections.Specialized;
	using System.ComponentModel;
	using System.Linq;
	using System.Threading;
	using System.Windows.Threading;

	using Elronex.Library.Extensions;

	/// <summary>
	/// With a dispatcher set, changes go through it, and every change takes the write lock, so
	/// ToSyncArray and ToSyncEnumerable never copy a half-made change.
	/// </summary>
	public class ThreadSafeObservableCollection<T> : ObservableCollection<T>
	{
		private readonly Dispatcher _dispatcher;
		private readonly ReaderWriterLockSlim _lock;

		/// <summary>
		/// Creates an instance of <see cref="ThreadSafeObservableCollection{T}"/> with
		/// null as Dispatcher. Can lead to threading problems if the instance is used
		/// in background thread
		/// </summary>
		/// <returns>The instance</returns>
		public static ThreadSafeObservableCollection<T> WithoutDispatcher()
		{
			// Without a dispatcher, changes run and events are raised on whichever thread makes
			// the change.
			return new ThreadSafeObservableCollection<T>(null);
		}


		/// <summary>
		/// Creates an instance of <see cref="ThreadSafeObservableCollection{T}"/> with
		/// null as Dispatcher and the specified lock
		/// </summary>
		/// <returns>The instance</returns>
		public static ThreadSafeObservableCollection<T> WithoutDispatcher(ReaderWriterLockSlim lockSlim)
		{
			return new ThreadSafeObservableCollection<T>(null, lockSlim);
		}

		/// <summary>
		/// Creates a <see cref="ThreadSafeObservableCollection{T}"/> from the current thread
		/// </summary>
		public ThreadSafeObservableCollection() :
			this(Dispatcher.CurrentDispatcher)
		{
		}

		/// <summary>
		/// Creates a <see cref="ThreadSafeObservableCollection{T}"/> from the specified dispatcher
		/// </summary>
		/// <param name="currentDispatcher">The dispatcher for threadsafe access</param>
		public ThreadSafeObservableCollection(Dispatcher currentDispatcher) :
			this(currentDispatcher, new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion))
		{
		}

		/// <summary>
		/// Creates a <see cref="ThreadSafeObservableCollection{T}"/> from the specified dispatcher
		/// with the given lock
		/// </summary>
		/// <param name="currentDispatcher">The dispatcher for threadsafe access</param>
		/// <param name="lockSlim">The lock object to use for locking functions</param>
		public ThreadSafeObservableCollection(Dispatcher currentDispatcher, ReaderWriterLockSlim lockSlim)
		{
			this._dispatcher = currentDispatcher;
			// The default lock allows recursion because change events are raised while the write
			// lock is held. A handler that calls ToSyncArray then takes a read lock on the same
			// thread, which a non-recursive lock rejects with LockRecursionException.
			this._lock = lockSlim;
		}

		/// <summary>
		/// Returns a fully copied array to avoid multi-thread access
		/// </summary>
		/// <returns>
		/// The array with all items of this list. Not synced with
		/// original collection
		/// </returns>
		public T[] ToSyncArray()
		{
			// The copy is made under the read lock, so writers cannot change the list midway.
			this._lock.EnterReadLock();
			try
			{
				var arr = new T[this.Count];
				this.CopyTo(arr, 0);
				return arr;
			}
			finally
			{
				this._lock.ExitReadLock();
			}
		}

		/// <summary>
		/// Returns a copied IEnumerable guarded by read-locks to avoid multi-thread access 
		/// </summary>
		/// <returns>
		/// An enumerable of the list. Not synced with
		/// original collection
		/// </returns>
		public IEnumerable<T> ToSyncEnumerable()
		{
			this._lock.EnterReadLock();
			try
			{
				return new List<T>(this);
			}
			finally
			{
				this._lock.ExitReadLock();
			}
		}

		/// <summary>
		/// Adds an <see cref="IEnumerable{T}"/> to existing list
		/// </summary>
		/// <param name="items">The items to add to list</param>
		public void AddRange(IEnumerable<T> items)
		{
			this.AddRange(items, false);
		}

		/// <summary>
		/// Adds an <see cref="IEnumerable{T}"/> to existing list
		/// </summary>
		/// <param name="items">The items to add to list</param>
		/// <param name="ignoreDoubles">Ignores an item if already in the list</param>
		public void AddRange(IEnumerable<T> items, bool ignoreDoubles)
		{
			// Null or empty input returns without raising any event.
			if (items == null)
			{
				return;
			}

			// The input is materialized once so a lazy sequence is enumerated only once. Arrays
			// are used as given.
			T[] enumerable = items as T[] ?? items.ToArray();
			if (!enumerable.Any())
			{
				return;
			}

			if (ignoreDoubles)
			{
				// Only items already in the list are dropped. Duplicates within the input stay, so
				// adding {a, a} to an empty list adds a twice.
				enumerable = enumerable.Where(item => !this.Contains(item)).ToArray();
			}

			enumerable.ForEach(this.Add);

			this.OnPropertyChanged(new PropertyChangedEventArgs("Count"));
			this.OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
		}

		/// <summary>
		/// Removes a range of items from the list
		/// </summary>
		/// <param name="items">The items to remove</param>
		public void RemoveRange(IEnumerable<T> items)
		{
			if (items == null)
			{
				return;
			}

			T[] itemarray = items as T[] ?? items.ToArray();
			if (!itemarray.Any())
			{
				return;
			}

			itemarray.ForEach(item => this.Remove(item));

			this.OnPropertyChanged(new PropertyChangedEventArgs("Count"));
			this.OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
		}

		protected override void ClearItems()
		{
			this.InvokeWithDispatcher(() =>
			{
				this._lock.EnterWriteLock();
				try
				{
					base.ClearItems();
				}
				finally
				{
					this._lock.ExitWriteLock();
				}
			});
		}

		protected override void InsertItem(int index, T item)
		{
			this.InvokeWithDispatcher(() =>
			{
				// An index past the end is ignored without an event. An index equal to Count
				// appends.
				if (index > this.Count)
				{
					return;
				}

				this._lock.EnterWriteLock();
				try
				{
					base.InsertItem(index, item);
				}
				finally
				{
					this._lock.ExitWriteLock();
				}
			});
		}

		protected override void MoveItem(int oldIndex, int newIndex)
		{
			this.InvokeWithDispatcher(() =>
			{
				this._lock.EnterReadLock();
				int count = this.Count;
				this._lock.ExitReadLock();

				// Equal or out-of-range indexes make the move a no-op with no event.
				if (oldIndex >= count || newIndex >= count || oldIndex == newIndex)
				{
					return;
				}

				this._lock.EnterWriteLock();
				try
				{
					base.MoveItem(oldIndex, newIndex);
				}
				finally
				{
					this._lock.ExitWriteLock();
				}
			});
		}

		protected override void RemoveItem(int index)
		{
			this.InvokeWithDispatcher(() =>
			{
				// Out-of-range indexes are ignored and raise no event.
				if (index >= this.Count)
				{
					return;
				}

				this._lock.EnterWriteLock();
				try
				{
					base.RemoveItem(index);
				}
				finally
				{
					this._lock.ExitWriteLock();
				}
			});
		}

		protected override void SetItem(int index, T item)
		{
			this.InvokeWithDispatcher(() =>
			{
				this._lock.EnterWriteLock();
				try
				{
					base.SetItem(index, item);
				}
				finally
				{
					this._lock.ExitWriteLock();
				}
			});
		}

		private void InvokeWithDispatcher(Action action)
		{
			if (this._dispatcher == null)
			{
				action();
				return;
			}

			// Send is the highest dispatcher priority, so the change runs ahead of other queued
			// work on that thread.
			this._dispatcher.InvokeIfRequired(action, DispatcherPriority.Send);
		}
	}
}

using System;
using System.Collections.Generic;

namespace Elronex.Library {
  /// <summary>
  /// This is basically just a list that also disposes the items in the list when you dispose the list.
  /// Based on: http://stackoverflow.com/questions/14819741/like-a-using-statement-for-a-collection-wise-managed-resource#14828945
  /// 
  /// Ex.
  /// using (var list = new DisposableList&lt;DataContext&gt; { new DataContext("hello"), new DataContext("world") })
  /// {
  ///		DisposeOne(list);
  ///  }
  /// }
  /// </summary>
  /// <typeparam name="T"></typeparam>
  public class DisposableList<T> : List<T>, IDisposableList<T> where T : IDisposable {
    /// <summary>
    /// The finalizer disposes the items, which may run on the finalizer thread after the items are
    /// already finalized.
    /// </summary>
    ~DisposableList() {
      Dispose();
    }

    /// <summary>
    /// Disposes the item only if it was in the list, and returns whether it was removed.
    /// </summary>
    public bool Dispose(T item) {
      bool retVal = Remove(item);
      if (retVal) {
        item.Dispose();
      }
      return retVal;
    }

    public void DisposeAll() {
      if (Count > 0) {
        DisposeRange(0, Count);
      }
    }

    /// <summary>
    /// Range may run past the end and is clamped to Count. Items are disposed from the last to the
    /// first so removal does not shift the indices still to visit.
    /// </summary>
    public void DisposeRange(int index, int range) {
      if (index < 0 || index >= Count) {
        throw new ArgumentOutOfRangeException("index", index, string.Format("Index must be within {0} - {1}", 0, Count - 1));
      }
      if (range <= 0) {
        throw new ArgumentOutOfRangeException("range", range, "Range must greater than zero");
      }
      for (int i = Math.Min(index + range, Count) - 1; i >= index; i--) {
        DisposeAt(i);
      }
    }

    public void DisposeAt(int index) {
      Dispose(this[index]);
    }

    public void Dispose() {
      DisposeAll();
    }

    /// <summary>
    /// Returns the added item with its own type, so it can be created and captured in one
    /// expression.
    /// </summary>
    public TAdd Add<TAdd>(TAdd item) where TAdd : T {
      base.Add((T) item);
      return item;
    }
  }
}

/*
 * A disposable list of disposables; its generic Add returns the item with its own type.
 */
using System;
using System.Collections.Generic;

namespace Elronex.Library {
  public interface IDisposableList<T> : IList<T>, IDisposable where T : IDisposable {
    bool Dispose(T item);
    TAdd Add<TAdd>(TAdd item) where TAdd : T;
  }
}

/*
 * Declares a disposable byte buffer with push, peek, pop and read-all operations.
 */
using System;

namespace Elronex.Library {
  public interface IByteBuffer : IDisposable {
    bool IsEmpty { get; }
    void Push(byte[] bytes);
    byte[] Peek();
    byte[] All();
    byte[] Pop();
  }
}

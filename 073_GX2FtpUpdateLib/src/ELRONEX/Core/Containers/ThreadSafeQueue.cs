/*
 * Wraps a Queue<T> so every operation runs under one private lock, letting FtpSession's worker
 * drain tasks built on another thread. Count() and Dequeue() take the lock separately, so a caller
 * that checks Count() first can still find the queue empty, and Dequeue and Peek then throw
 * InvalidOperationException as Queue<T> does.
 */
using System.Collections.Generic;

namespace ELRONEX.Core.Containers {
  public class ThreadSafeQueue<T> {
    private readonly object syncLock = new object();
    private Queue<T> queue = new Queue<T>();

    public T Peek() {
      try {
        System.Threading.Monitor.Enter(syncLock);
        return queue.Peek();
      } finally {
        System.Threading.Monitor.Exit(syncLock);
      }
    }

    public T Dequeue() {
      try {
        System.Threading.Monitor.Enter(syncLock);
        return queue.Dequeue();
      } finally {
        System.Threading.Monitor.Exit(syncLock);
      }
    }

    public void Enqueue(T item) {
      try {
        System.Threading.Monitor.Enter(syncLock);
        queue.Enqueue(item);
      } finally {
        System.Threading.Monitor.Exit(syncLock);
      }
    }

    public int Count() {
      try {
        System.Threading.Monitor.Enter(syncLock);
        return queue.Count;
      } finally {
        System.Threading.Monitor.Exit(syncLock);
      }
    }

    /// <summary>
    /// Copies and clears under one lock, so an item enqueued concurrently cannot fall between the
    /// copy and the Clear.
    /// </summary>
    public Queue<T> DequeueAll() {
      try {
        System.Threading.Monitor.Enter(syncLock);
        var encapsulatedQueue = new Queue<T>(queue);
        queue.Clear();
        return encapsulatedQueue;
      } finally {
        System.Threading.Monitor.Exit(syncLock);
      }
    }

    /// <summary>
    /// Current items stay in front of contents: [a, b] plus [c] gives a 3-slot array a, b, c, which
    /// becomes the new backing queue.
    /// </summary>
    public void EnqueueAll(Queue<T> contents) {
      try {
        System.Threading.Monitor.Enter(syncLock);
        var resultQueue = new T[contents.Count + queue.Count];
        queue.CopyTo(resultQueue, 0);
        contents.CopyTo(resultQueue, queue.Count);
        queue = new Queue<T>(resultQueue);
      } finally {
        System.Threading.Monitor.Exit(syncLock);
      }
    }
  }
}

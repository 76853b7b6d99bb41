/*
 * A disposable socket view with connection state and remote endpoint; StreamTcpClient mocks it.
 */
using System;
using System.Net;

namespace Elronex.Library {
  public interface ISocket : IDisposable {
    bool Connected { get; }
    EndPoint RemoteEndPoint { get; }
    bool IsConnectionAvailable();
  }
}

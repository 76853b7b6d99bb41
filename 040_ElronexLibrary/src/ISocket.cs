using System;
using System.Net;
using System.Net.Sockets;

namespace Elronex.Library {
  public interface ISocket : IDisposable {
    bool Connected { get; }
    EndPoint LocalEndPoint { get; }
    EndPoint RemoteEndPoint { get; }
    IAsyncResult BeginConnect(EndPoint remoteEP, AsyncCallback callback, Object state);
    IAsyncResult BeginReceive(byte[] buffer, int offset, int size, SocketFlags socketFlags, AsyncCallback callback, Object state);
    void Close();
    ISocket EndAccept(IAsyncResult asyncResult);
    void EndConnect(IAsyncResult asyncResult);
    int EndReceive(IAsyncResult asyncResult);
    int Receive(byte[] buffer, int offset, int size, SocketFlags socketFlags);
    void Shutdown(SocketShutdown how);
    int Send(byte[] buffer, int offset, int size, SocketFlags socketFlags);
    bool IsConnectionAvailable();
    bool Poll(int microSeconds, SelectMode mode);
  }
}

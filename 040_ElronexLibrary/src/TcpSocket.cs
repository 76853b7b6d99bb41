/*
 * Exposes a System.Net.Sockets.Socket through ISocket, forwarding each call to the socket returned
 * by a stored getter. Because the getter runs on every access, an instance built from a getter
 * follows whatever socket its owner currently holds, as TcpClientWrapper does with its TcpClient.
 */
using System;
using System.Net;
using System.Net.Sockets;
using Elronex.Library.Extensions;

namespace Elronex.Library {
  public class TcpSocket : ISocket {
    /// <summary>
    /// Evaluated on each use; Dispose and the finalizer set it to null.
    /// </summary>
    private Func<Socket> _socket;

    private Socket Socket {
      get { return _socket(); }
    }

    internal TcpSocket(Func<Socket> getUnderlyingSocket) {
      _socket = getUnderlyingSocket;
    }

    /// <summary>
    /// The socket is captured once, so every call reaches this same socket.
    /// </summary>
    public TcpSocket(Socket underlyingSocket)
      : this(() => underlyingSocket) {
    }

    /// <summary>
    /// The finalizer leaves the socket open, so an unreferenced TcpSocket cannot close a socket the
    /// owning TcpClient still uses.
    /// </summary>
    ~TcpSocket() {
      _socket = null;
    }

    /// <summary>
    /// False when the getter yields no socket.
    /// </summary>
    public bool Connected {
      get { return Socket != null && Socket.Connected; }
    }

    public EndPoint LocalEndPoint {
      get { return Socket.LocalEndPoint; }
    }

    public EndPoint RemoteEndPoint {
      get { return Socket.RemoteEndPoint; }
    }

    /// <summary>
    /// Closes the socket if the getter still yields one, then drops the getter, so a second call
    /// does nothing.
    /// </summary>
    public void Dispose() {
      if (_socket != null) {
        if (Socket != null) {
          Socket.Close();
        }
        _socket = null;
      }
    }

    public IAsyncResult BeginConnect(EndPoint remoteEP, AsyncCallback callback, Object state) {
      return Socket.BeginConnect(remoteEP, callback, state);
    }

    public IAsyncResult BeginReceive(byte[] buffer, int offset, int size, SocketFlags socketFlags, AsyncCallback callback, Object state) {
      return Socket.BeginReceive(buffer, offset, size, socketFlags, callback, state);
    }

    public void Close() {
      Socket.Close();
    }

    /// <summary>
    /// The accepted socket is wrapped with a fixed getter, so the new wrapper always refers to it.
    /// </summary>
    public ISocket EndAccept(IAsyncResult asyncResult) {
      return new TcpSocket(Socket.EndAccept(asyncResult));
    }

    public void EndConnect(System.IAsyncResult asyncResult) {
      Socket.EndConnect(asyncResult);
    }

    public int EndReceive(System.IAsyncResult asyncResult) {
      return Socket.EndReceive(asyncResult);
    }

    public int Receive(byte[] buffer, int offset, int size, System.Net.Sockets.SocketFlags socketFlags) {
      return Socket.Receive(buffer, offset, size, socketFlags);
    }

    public void Shutdown(SocketShutdown how) {
      Socket.Shutdown(how);
    }

    public int Send(byte[] buffer, int offset, int size, SocketFlags socketFlags) {
      return Socket.Send(buffer, offset, size, socketFlags);
    }

    public Boolean IsConnectionAvailable() {
      return Socket.IsConnectionAvailable();
    }

    public bool Poll(int microSeconds, SelectMode mode) {
      return Socket.Poll(microSeconds, mode);
    }
  }
}

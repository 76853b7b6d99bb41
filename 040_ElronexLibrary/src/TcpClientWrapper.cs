using System;
using System.IO;
using System.Net.Sockets;

namespace Elronex.Library {
  /// <summary>
  ///   A wrapper for TcpClient.  The primary reason to have this is to allow for classes that depend on TcpClient
  ///   to use a type in their constructor which can be mocked for unit testing. The wrapper class should simply wrap
  ///   the api offered by the in build TcpClient class and should not depend on other classes so in reality no test for
  ///   this class
  ///   is required.  The test coverage can there fore be 100% for this class.
  /// </summary>
  public class TcpClientWrapper : ITcpClientWrapper {
    private TcpClient _tcpClient;
    private bool _disposed;

    public string Host { get; set; }
    public int Port { get; set; }

    /// <summary>
    /// The socket is read lazily through the client, so Client follows the live TcpClient and
    /// returns null after disposal.
    /// </summary>
    public TcpClientWrapper(TcpClient underlyingTcpClient) {
      _tcpClient = underlyingTcpClient;
      Client = new TcpSocket(() => {
                               if (_tcpClient != null) {
                                 return _tcpClient.Client;
                               }
                               return null;
                             });
    }

    public TcpClientWrapper(TcpClient underlyingTcpClient, string host, int port)
      : this(underlyingTcpClient) {
      Host = host;
      Port = port;
    }

    ~TcpClientWrapper() {
      Dispose(false);
    }

    public void Dispose() {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Managed cleanup runs only from Dispose(). The finalizer path does nothing, because the
    /// TcpClient has its own finalization.
    /// </summary>
    protected virtual void Dispose(bool disposing) {
      if (_disposed) {
        return;
      }

      if (!disposing) {
        return;
      }

      // A null client leaves _disposed false. After a successful dispose, the other members throw
      // because the client has been set to null.
      if (_tcpClient == null) {
        return;
      }

      // Release managed resources.
      _tcpClient.Close();

      _tcpClient = null;
      Client = null;

      _disposed = true;
    }

    public void Connect(string hostname, int port) {
      _tcpClient.Connect(hostname, port);
    }

    public void Close() {
      _tcpClient.Close();
    }

    public Stream GetStream() {
      return _tcpClient.GetStream();
    }

    public void Send(byte[] bytes) {
      Send(bytes, 0, bytes.Length);
    }

    /// <summary>
    /// Flushes after every write so data is not held back between sends.
    /// </summary>
    public void Send(byte[] bytes, int offset, int count) {
      NetworkStream stream = _tcpClient.GetStream();
      stream.Write(bytes, offset, count);
      stream.Flush();
    }

    public int Receive(byte[] buffer) {
      return Receive(buffer, 0, buffer.Length);
    }

    /// <summary>
    /// Returns 0 when the remote side has closed. It may return fewer bytes than count.
    /// </summary>
    public int Receive(byte[] buffer, int offset, int count) {
      return _tcpClient.GetStream().Read(buffer, offset, count);
    }

    public ISocket Client { get; private set; }

    public int Available {
      get { return _tcpClient.Available; }
    }
  }
}

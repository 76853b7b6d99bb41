/*
 * Declares a TCP client abstraction with connect, close, stream access, byte-count polling and
 * buffer-based send and receive overloads; StreamTcpClient implements it over two streams.
 */
using System;
using System.IO;

namespace Elronex.Library {
  public interface ITcpClient : IDisposable {
    string Host { get; set; }
    int Port { get; set; }
    ISocket Client { get; }
    int Available { get; }
    void Connect(string hostname, int port);
    void Close();
    Stream GetStream();
    void Send(byte[] bytes);
    void Send(byte[] bytes, int offset, int count);
    int Receive(byte[] buffer);
    int Receive(byte[] buffer, int offset, int count);
  }
}

/*
 * A test double for ITcpClient that trades bytes through two shared streams rather than a socket.
 * Each Send appends to one stream. Receive reads the other stream from a private offset, so both
 * ends of a pair can share one stream pair. Its Client is a mocked socket that always reports a
 * live connection, and Connect, Close and Dispose do nothing.
 */
using System;
using System.IO;
using Elronex.Library;
using Moq;

namespace Elronex.AlphaService.Networking.Integration.Tests
{
    /// <summary>
    /// A connected TCP client over two streams: Send appends to the send stream, Receive reads
    /// the receive stream from where this client stopped (the other end appends to it).
    /// </summary>
    class StreamTcpClient : ITcpClient
    {
        private readonly Stream _send;
        private readonly Stream _receive;
        private long _received;

        public StreamTcpClient( string host, Stream send, Stream receive )
        {
            Host = host;
            Port = 1;
            _send = send;
            _receive = receive;

            // The mocked socket is always Connected with a connection available, so code that
            // checks the link state treats this client as live.
            var socket = new Mock<ISocket>();
            socket.SetupGet( s => s.Connected ).Returns( true );
            socket.Setup( s => s.IsConnectionAvailable() ).Returns( true );
            Client = socket.Object;
        }

        public string Host { get; set; }
        public int Port { get; set; }
        public ISocket Client { get; private set; }
        /// <summary>
        /// Unread bytes are the receive stream's length minus what this client has consumed, e.g.
        /// 10 written and 4 received gives 6.
        /// </summary>
        public int Available { get { return (int)( _receive.Length - _received ); } }

        public void Send( byte[] bytes ) { Send( bytes, 0, bytes.Length ); }

        public void Send( byte[] bytes, int offset, int count )
        {
            // Seeking to the end first makes the write an append even after the other end has
            // moved the shared stream's position.
            _send.Seek( 0, SeekOrigin.End );
            _send.Write( bytes, offset, count );
        }

        public int Receive( byte[] buffer ) { return Receive( buffer, 0, buffer.Length ); }

        public int Receive( byte[] buffer, int offset, int count )
        {
            // The other end's appends move the position, so each read first returns to this
            // client's own offset.
            _receive.Seek( _received, SeekOrigin.Begin );
            var read = _receive.Read( buffer, offset, count );
            _received += read;
            return read;
        }

        public void Connect( string hostname, int port ) { }
        public void Close() { }
        public Stream GetStream() { throw new NotSupportedException(); }
        public void Dispose() { }
    }
}

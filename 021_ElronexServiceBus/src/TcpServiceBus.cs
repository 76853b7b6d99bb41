/*
 * Service bus that bridges a message queue and a TCP client. Outbound: the ITcpServiceBus
 * Subscribe overloads register handlers that serialize each matching message whose Source is not
 * this bus's Endpoint and write it to the socket. Inbound: OnIdle, while active, reads the
 * available bytes, pushes them into a framing buffer, and pops each extracted message; it then
 * deserializes the message and passes it to Send with its own priority. _connectionNotAvailable
 * latches once the link is closed through Close(source) or found lost. It stops reads and writes
 * and repeated lost-connection events until Connect resets it.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.Library.Threading;
using NLog;

namespace Elronex.ServiceBus
{
    public class TcpServiceBus : ServiceBus, IIdleNotification, ITcpServiceBus
    {
        /// <summary>
        /// One static logger shared by all instances.
        /// </summary>
        private static readonly Logger Logger = NLogManager.GetLogger(typeof(TcpServiceBus));

        /// <summary>
        /// Holds received bytes between OnIdle calls; whatever the serializer has not yet extracted
        /// stays here for later calls.
        /// </summary>
        private readonly IByteBuffer _receiveBuffer;
        private readonly ITcpClient _tcpClient;
        private readonly ITcpSerializer _serializer;

        /// <summary>
        /// Set by Close(source) and ConnectionLost, and cleared only by Connect. While set, OnIdle
        /// returns early and SendTcp drops data.
        /// </summary>
        private bool _connectionNotAvailable;

        /// <summary>
        /// The obsolete overloads wrap the raw TcpClient in TcpClientWrapper and forward to the
        /// matching ITcpClient overload.
        /// </summary>
        [Obsolete("Deprecated. Use constructor with ITcpClient parameter instead.")]
        public TcpServiceBus(TcpClient tcpClient, ITcpSerializer serializer, string nameOfEndpoint)
            : this(new TcpClientWrapper(tcpClient), serializer, nameOfEndpoint)
        { }

        [Obsolete("Deprecated. Use constructor with ITcpClient parameter instead.")]
        public TcpServiceBus(TcpClient tcpClient, ITcpSerializer serializer, string nameOfEndpoint, bool isActive)
            : this(new TcpClientWrapper(tcpClient), serializer, nameOfEndpoint, isActive)
        { }

        [Obsolete("Deprecated. Use constructor with ITcpClient parameter instead.")]
        public TcpServiceBus(TcpClient tcpClient, ITcpSerializer serializer, string nameOfEndpoint, string nameOfMessageQueue)
            : this(new TcpClientWrapper(tcpClient), serializer, nameOfEndpoint, nameOfMessageQueue)
        { }

        [Obsolete("Deprecated. Use constructor with ITcpClient parameter instead.")]
        public TcpServiceBus(TcpClient tcpClient, ITcpSerializer serializer, string nameOfEndpoint, string nameOfMessageQueue, bool isActive)
            : this(new TcpClientWrapper(tcpClient), serializer, nameOfEndpoint, nameOfMessageQueue, isActive)
        { }

        [Obsolete("Deprecated. Use constructor with ITcpClient parameter instead.")]
        public TcpServiceBus(TcpClient tcpClient, ITcpSerializer serializer, string nameOfEndpoint, string nameOfMessageQueue, IMessageQueueFactory messageQueueFactory)
            : this(new TcpClientWrapper(tcpClient), serializer, nameOfEndpoint, nameOfMessageQueue, messageQueueFactory)
        { }

        [Obsolete("Deprecated. Use constructor with ITcpClient parameter instead.")]
        public TcpServiceBus(TcpClient tcpClient, ITcpSerializer serializer, string nameOfEndpoint, string nameOfMessageQueue, IMessageQueueFactory messageQueueFactory, bool isActive)
            : this(new TcpClientWrapper(tcpClient), serializer, nameOfEndpoint, nameOfMessageQueue, messageQueueFactory, isActive)
        { }

        /// <summary>
        /// The chain fills in defaults step by step: isActive false, queue name string.Empty, and a
        /// MessageQueueFactory over a BackgroundFactory.
        /// </summary>
        public TcpServiceBus(ITcpClient tcpClient, ITcpSerializer serializer, string nameOfEndpoint)
            : this(tcpClient, serializer, nameOfEndpoint, false)
        { }

        public TcpServiceBus(ITcpClient tcpClient, ITcpSerializer serializer, string nameOfEndpoint, bool isActive)
            : this(tcpClient, serializer, nameOfEndpoint, string.Empty, isActive)
        { }

        public TcpServiceBus(ITcpClient tcpClient, ITcpSerializer serializer, string nameOfEndpoint, string nameOfMessageQueue)
            : this(tcpClient, serializer, nameOfEndpoint, nameOfMessageQueue, false)
        { }

        public TcpServiceBus(ITcpClient tcpClient, ITcpSerializer serializer, string nameOfEndpoint, string nameOfMessageQueue, bool isActive)
            : this(tcpClient, serializer, nameOfEndpoint, nameOfMessageQueue, new MessageQueueFactory(new BackgroundFactory()), isActive)
        { }

        public TcpServiceBus(ITcpClient tcpClient, ITcpSerializer serializer, string nameOfEndpoint, string nameOfMessageQueue, IMessageQueueFactory messageQueueFactory)
            : this(tcpClient, serializer, nameOfEndpoint, nameOfMessageQueue, messageQueueFactory, false)
        { }

        public TcpServiceBus(ITcpClient tcpClient, ITcpSerializer serializer, string nameOfEndpoint, string nameOfMessageQueue, IMessageQueueFactory messageQueueFactory, bool isActive)
            : base(nameOfEndpoint, nameOfMessageQueue, messageQueueFactory, isActive)
        {
            _tcpClient = tcpClient;
            // The same serializer is stored in the field and given to the buffer, so framing and
            // deserialization always agree.
            _receiveBuffer = new TcpBuffer(_serializer = serializer);
        }
 
        /// <summary>
        /// Raised synchronously from OnDisconnect, on the thread that closed the link or detected
        /// the loss.
        /// </summary>
        public EventHandler<EventArgsTcpServiceBusDisconnected> Disconnected { get; set; }

        public EndPoint RemoteEndpoint
        {
            get
            {
                return _tcpClient.Client.RemoteEndPoint;
            }
        }

        /// <summary>
        /// Short-circuits, so Available is never queried on a client that is not Connected.
        /// </summary>
        public virtual bool IsDataAvailable
        {
            get
            {
                return Connected && _tcpClient.Available > 0;
            }
        }

        public virtual bool Connected
        {
            get
            {
                // A null Client counts as disconnected rather than throwing.
                return _tcpClient.Client != null && _tcpClient.Client.Connected;
            }
        }
        /// <summary>
        /// The handler skips messages whose args.Source equals this bus's Endpoint and writes all
        /// others. The subscription survives a disconnect because SendTcp just drops data while the
        /// link is down.
        /// </summary>
        public ITcpServiceBus Subscribe<TMessage>(string senderEndpoint) where TMessage : class
        {
            Subscribe<TMessage>(senderEndpoint, (IMessageArgs args, TMessage message) =>
            {
                if (args.Source != Endpoint)
                {
                    // A null or empty serialized result is ignored inside SendTcp.
                    SendTcp(_serializer.SerializeMessage(message));                    
                }
            });
            return this;
        }

        public ITcpServiceBus Subscribe<TMessage>() where TMessage : class
        {
            Subscribe<TMessage>((IMessageArgs args, TMessage message) =>
            {
                if (args.Source != Endpoint)
                {
                    SendTcp(_serializer.SerializeMessage(message));
                }
            });
            return this;
        }

        /// <summary>
        /// Calling it while already connected does nothing. If the client's Connect throws, the
        /// latch stays set and I/O remains blocked.
        /// </summary>
        public void Connect(string hostname, int port)
        {
            if (!Connected)
            {
                _tcpClient.Connect(hostname, port);
                // Reset only after a successful connect, so OnIdle and SendTcp resume.
                _connectionNotAvailable = false;
            }
        }

        /// <summary>
        /// Reports Closed as the reason; nothing is raised if the link is already down.
        /// </summary>
        public void Close()
        {
            Close(EventArgsTcpServiceBusDisconnected.DisconnectedSource.Closed);
        }

        public virtual void OnIdle()
        {
            // An inactive bus leaves incoming bytes unread in the socket.
            if (!IsActive)
            { 
                return;
            }

            // After a close or loss, nothing is read until Connect clears the latch.
            if (_connectionNotAvailable || _tcpClient.Client == null)
            {
                return;
            }

            // When the library's availability check fails, the link is treated as lost:
            // ConnectionLost closes the client if it is still Connected and raises Disconnected
            // once.
            if (!_tcpClient.Client.IsConnectionAvailable())
            {
                Logger.Info("Connection not available -> closing");
                ConnectionLost();
                return;
            }

            // Null means no data was available or the read returned zero bytes.
            byte[] bytes = ReceiveFromTcp();

            if (bytes == null)
            {
                return;
            }

            _receiveBuffer.Push(bytes);

            // Pops until the buffer yields null, so one read that carries several messages
            // delivers all of them in this single call.
            while (true)
            {                
                bytes = _receiveBuffer.Pop();

                if (bytes == null)
                {
                    return;
                }

                // The lambda form builds the hex string only when trace logging is enabled.
                Logger.Trace(() => { return string.Format("Message bytes from buffer extracted: {0}", bytes.ToHex()); });                          
 
                IMessageQueueItem message = _serializer.DeserializeMessage(bytes);

                // A frame that does not deserialize is skipped, and the loop moves on to the next
                // one.
                if (message == null)
                {
                    continue;
                }

                // The item goes back onto this bus's queue with the priority it carried on the
                // wire.
                Send(message, message.Priority);
            }
        }

        /// <summary>
        /// Base disposal runs first. When disposing is true, Close then shuts the socket and raises
        /// Disconnected with Closed if the link was still connected. When disposing is false, the
        /// socket is left alone.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                Close();
            }
        }

        /// <summary>
        /// Adapts ByteBuffer's extraction step to the serializer's framing.
        /// </summary>
        class TcpBuffer : ByteBuffer
        {
            private readonly ITcpSerializer _serializer;

            public TcpBuffer(ITcpSerializer serializer)
            {
                _serializer = serializer;
            }

            protected override byte[] ExtractNextMessage(bool removeBytesRead)
            {
                // An empty stream returns null without calling the serializer.
                if (BufferStream.Length == 0)
                {
                    return null;
                }

                var tempStream = BufferStream;
                // Passed by ref because the serializer may return a different stream, for example
                // one without the consumed bytes.
                var nextMessage = _serializer.ExtractNextMessage(ref tempStream, removeBytesRead);

                // When a new stream comes back, the old one is disposed and replaced, so
                // BufferStream always holds the data still pending.
                if (BufferStream != tempStream)
                {
                    BufferStream.Dispose();
                    BufferStream = tempStream;
                }

                return nextMessage;
            }
        }

        /// <summary>
        /// Invokes handlers directly on the calling thread with the given reason.
        /// </summary>
        private void OnDisconnect(EventArgsTcpServiceBusDisconnected.DisconnectedSource source)
        {
            if (Disconnected != null)
            {
                Disconnected(this, new EventArgsTcpServiceBusDisconnected(source));
            }
        }

        /// <summary>
        /// The latch check lets one loss produce at most one Disconnected. If the client still
        /// reports Connected, it is closed and the event raised through Close(source); otherwise
        /// only the event is raised.
        /// </summary>
        private void ConnectionLost()
        {
            if (_connectionNotAvailable)
            { 
                return;
            }

            if (Connected)
            { 
                Close(EventArgsTcpServiceBusDisconnected.DisconnectedSource.ConnectionLost);
            }
            else
            { 
                OnDisconnect(EventArgsTcpServiceBusDisconnected.DisconnectedSource.ConnectionLost);
            }

            // Set on both paths, so later OnIdle calls stop probing the dead link.
            _connectionNotAvailable = true;
        }

        /// <summary>
        /// Does nothing when not Connected, so repeated Close calls raise no further events. The
        /// latch is set before closing so that OnIdle and SendTcp stop using the client.
        /// </summary>
        private void Close(EventArgsTcpServiceBusDisconnected.DisconnectedSource source)
        {
            if (Connected)
            {                           
                _connectionNotAvailable = true;
                _tcpClient.Close();
                OnDisconnect(source);
            }  
        }

        private void SendTcp(byte[] bytes)
        {
            // Null or empty payloads are ignored without a log entry.
            if (bytes == null || bytes.Length == 0)
            {
                return;
            }

            // While disconnected, data is dropped with a warning instead of an exception.
            if (_connectionNotAvailable || !Connected)
            {
                Logger.Warn(() => { return string.Format("Device {0} not connected -> dropping data: {1}", _tcpClient.Client != null ? _tcpClient.Client.RemoteEndPoint : null, bytes.ToHex()); });
                return;
            }

            Logger.Trace(() => { return string.Format("Device {0} sending data: {1}", _tcpClient.Client.RemoteEndPoint, bytes.ToHex()); });

            // Write failures are logged as fatal and rethrown, so the error reaches whatever
            // invoked the subscription handler.
            try
            {                
                _tcpClient.Send(bytes);
            }
            catch (Exception exception)
            {
                Logger.FatalException(string.Format("Failed writing bytes (device:{0}).", _tcpClient.Client.RemoteEndPoint), exception);
                throw;
            }
        }

        private byte[] ReceiveFromTcp()
        {
            // Returns null rather than blocking when no bytes are waiting.
            if (!IsDataAvailable)
            {
                return null;
            }

            try
            {
                // At most 4096 bytes per call, so a larger backlog is drained over several OnIdle
                // calls: for example 10000 bytes take at least three calls.
                byte[] bytes = new byte[4096];

                var receivedCount = _tcpClient.Receive(bytes);

                // A zero-length read yields null, and OnIdle then returns without touching the
                // buffer.
                if (receivedCount == 0)
                {
                    return null;
                }

                // Copies only the bytes actually received, so unused array slots never reach the
                // framing buffer.
                var receivedBytes = bytes.Take(receivedCount).ToArray();
 
                Logger.Trace(() => { return string.Format("Device {0} received data: {1}", _tcpClient.Client.RemoteEndPoint, receivedBytes.ToHex()); });

                return receivedBytes;
            }
            catch(Exception exception)
            {
                Logger.FatalException(string.Format("Failed reading bytes (device:{0}).", _tcpClient.Client.RemoteEndPoint), exception);
                throw;
            }       
        }
    }

    /// <summary>
    /// Tells handlers whether the link ended through Close or Dispose (Closed) or was found lost by
    /// OnIdle (ConnectionLost).
    /// </summary>
    public class EventArgsTcpServiceBusDisconnected : EventArgs
    {
        public EventArgsTcpServiceBusDisconnected(DisconnectedSource source)
        {
            Source = source;
        }

        public DisconnectedSource Source { get; private set; }

        public enum DisconnectedSource
        { 
            Closed,
            ConnectionLost
        }
    }
}

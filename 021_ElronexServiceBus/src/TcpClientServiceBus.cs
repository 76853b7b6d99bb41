/*
 * Combines a TcpServiceBus, which handles the socket, with a plain ServiceBus created from the
 * same factory, and gives both the same freshly generated Guid string. Sending, replying and
 * handler subscriptions go to the plain bus. Connecting, closing, connection state and
 * socket-forwarding subscriptions go to the TCP bus. Every member except Send and Reply runs under
 * one lock, so those calls are serialized. The TCP bus's Disconnected event is re-raised from this
 * wrapper, with the wrapper as sender.
 */
using System;
using System.Net;
using System.Net.Sockets;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.Library.Threading;
using NLog;

namespace Elronex.ServiceBus
{
    public class TcpClientServiceBus : ITcpServiceBus
    {
        /// <summary>
        /// Single lock shared by nearly all members, so the two inner buses are never reconfigured
        /// concurrently through this wrapper.
        /// </summary>
        private readonly object _syncObj = new object();

        /// <summary>
        /// Owns the socket side; gets the "tcp_"-prefixed endpoint name and the Guid in its
        /// queue-name argument.
        /// </summary>
        private ITcpServiceBus _tcpBus;
        /// <summary>
        /// Carries the local side: sending, replies and handler subscriptions.
        /// </summary>
        private IServiceBus _serviceBus;

        /// <summary>
        /// Wraps the raw TcpClient in TcpClientWrapper and continues with the ITcpClient
        /// constructor.
        /// </summary>
        [Obsolete("Deprecated. Use constructor with ITcpClient parameter instead.")]
        public TcpClientServiceBus(TcpClient tcpClient, ITcpSerializer serializer)
            : this(new TcpClientWrapper(tcpClient), serializer)
        { }

        /// <summary>
        /// Defaults the factory to a MessageQueueFactory over a BackgroundFactory.
        /// </summary>
        public TcpClientServiceBus(ITcpClient tcpClient, ITcpSerializer serializer)
            : this(tcpClient, serializer, new MessageQueueFactory(new BackgroundFactory()))
        { }

        public TcpClientServiceBus(ITcpClient tcpClient, ITcpSerializer serializer, IMessageQueueFactory messageQueueFactory)
        {
            string endpoint = Guid.NewGuid().ToString();
            // A configured host and a positive port win: host "localhost" and port 9000 give
            // "localhost:9000". Otherwise the name comes from the socket's RemoteEndPoint, so the
            // client must already have a remote endpoint.
            string nameOfEndpoint = !String.IsNullOrWhiteSpace(tcpClient.Host) && tcpClient.Port > 0 
                                        ? tcpClient.Host + ":" + tcpClient.Port 
                                        : tcpClient.Client.RemoteEndPoint.ToString();
            _tcpBus = new TcpServiceBus(tcpClient, serializer, "tcp_" + nameOfEndpoint, endpoint, messageQueueFactory); 
            _serviceBus = new ServiceBus(nameOfEndpoint, endpoint, messageQueueFactory);

            // Disconnected is read when the inner event fires, so handlers attached after
            // construction are still called. They run through Invoke.Async and receive this
            // wrapper as sender, not the inner bus.
            _tcpBus.Disconnected += (sender, eventArgs) =>
            {
                if (Disconnected != null)
                {
                    Invoke.Async(() => Disconnected(this, eventArgs));
                }
            };
        }

        /// <summary>
        /// Disposes the TCP bus first, then the plain bus, both under the lock.
        /// </summary>
        public void Dispose()
        {
            lock (_syncObj)
            {
                _tcpBus.SafeDispose();
                _serviceBus.SafeDispose();
            }
        }

        /// <summary>
        /// The endpoint reported is the TCP bus's, not the plain bus's.
        /// </summary>
        public string Endpoint
        {
            get
            {
                lock (_syncObj)
                {
                    return _tcpBus.Endpoint;
                }
            }
        }

        public IServiceBusMessage Message
        {
            get
            {
                lock (_syncObj)
                {
                    return _serviceBus.Message;
                }
            }
        }

        public string AttachedMessageQueueName
        {
            get
            {
                lock (_syncObj)
                {
                    return _serviceBus.AttachedMessageQueueName;
                }
            }
        }

        /// <summary>
        /// The getter reads only the TCP bus. The setter writes both buses, so they stay in step
        /// only while callers change activity through this wrapper.
        /// </summary>
        public bool IsActive
        {
            get
            {
                lock (_syncObj)
                {
                    return _tcpBus.IsActive;
                }
            }
            set
            {
                lock (_syncObj)
                {
                    _serviceBus.IsActive = value;
                    _tcpBus.IsActive = value;
                }
            }
        }

        /// <summary>
        /// Not taken under _syncObj, unlike most members; forwards straight to the plain bus.
        /// </summary>
        public IMessageQueueItem Send(object message)
        {
            return _serviceBus.Send(message);
        }

        public IMessageQueueItem Send(object message, Priority priority)
        {
            return _serviceBus.Send(message, priority);
        }

        public IMessageQueueItem Reply(object response)
        {
            return _serviceBus.Reply(response);
        }

        /// <summary>
        /// Registers on the plain bus but returns this wrapper, so chained calls keep going through
        /// the composite.
        /// </summary>
        public IServiceBus Subscribe<TMessage>(string senderEndpoint, Action<IMessageArgs, TMessage> handler) where TMessage : class
        {
            lock (_syncObj)
            {
                _serviceBus.Subscribe<TMessage>(senderEndpoint, handler);
            }
            return this;
        }

        public IServiceBus Subscribe<TMessage>(Action<IMessageArgs, TMessage> handler) where TMessage : class
        {
            lock (_syncObj)
            {
                // TMessage is inferred from the handler's type.
                _serviceBus.Subscribe(handler);
            }
            return this;
        }

        public IServiceBus Subscribe<TMessage>(string senderEndpoint, IServiceBus serviceBus) where TMessage : class
        {
            lock (_syncObj)
            {
                _serviceBus.Subscribe<TMessage>(senderEndpoint, serviceBus);
            }
            return this;
        }

        public IServiceBus Subscribe<TMessage>(IServiceBus serviceBus) where TMessage : class
        {
            lock (_syncObj)
            {
                _serviceBus.Subscribe<TMessage>(serviceBus);
            }
            return this;
        }

        /// <summary>
        /// Removes the subscription from both buses, cancelling the local handler and the socket
        /// forwarding for that sender and type together.
        /// </summary>
        public void UnSubscribe<TMessage>(string senderEndpoint) where TMessage : class
        {
            lock (_syncObj)
            {
                _serviceBus.UnSubscribe<TMessage>(senderEndpoint);
                _tcpBus.UnSubscribe<TMessage>(senderEndpoint);
            }
        }

        public void UnSubscribe<TMessage>() where TMessage : class
        {
            lock (_syncObj)
            {
                _serviceBus.UnSubscribe<TMessage>();
                _tcpBus.UnSubscribe<TMessage>();
            }
        }

        public void UnSubscribe()
        {
            lock (_syncObj)
            {
                _serviceBus.UnSubscribe();
                _tcpBus.UnSubscribe();
            }
        }

        /// <summary>
        /// Touches only the plain bus, because bus-to-bus subscriptions are registered there.
        /// </summary>
        public void UnSubscribe<TMessage>(IServiceBus receiverServiceBus) where TMessage : class
        {
            lock (_syncObj)
            {
                _serviceBus.UnSubscribe<TMessage>(receiverServiceBus);
            }
        }

        public bool Connected
        {
            get
            {
                lock (_syncObj)
                {
                    return _tcpBus.Connected;
                }
            }
        }

        public EndPoint RemoteEndpoint
        {
            get
            {
                lock (_syncObj)
                {
                    return _tcpBus.RemoteEndpoint;
                }   
            }
        }

        /// <summary>
        /// Separate from the TCP bus's Disconnected; it is raised only by the forwarding lambda set
        /// up in the constructor.
        /// </summary>
        public EventHandler<EventArgsTcpServiceBusDisconnected> Disconnected { get; set; }

        /// <summary>
        /// Does nothing when already connected, because TcpServiceBus.Connect checks Connected
        /// first.
        /// </summary>
        public void Connect(string hostname, int port)
        {
            lock (_syncObj)
            {
                _tcpBus.Connect(hostname, port);
            }
        }

        public void Close()
        {
            lock (_syncObj)
            {
                _tcpBus.Close();
            }
        }

        /// <summary>
        /// Registers on the TCP bus, so messages of this type from the given sender are serialized
        /// and written to the socket. Returns the wrapper for chaining.
        /// </summary>
        public ITcpServiceBus Subscribe<TMessage>(string senderEndpoint) where TMessage : class
        {
            lock (_syncObj)
            {
                _tcpBus.Subscribe<TMessage>(senderEndpoint);
            }

            return this;
        }

        /// <summary>
        /// Same as the sender-filtered overload, but forwards the type whatever its sender.
        /// </summary>
        public ITcpServiceBus Subscribe<TMessage>() where TMessage : class
        {
            lock (_syncObj)
            {
                _tcpBus.Subscribe<TMessage>();
            }
            return this;
        }
    }
}

/*
 * Pairs two bus endpoints that the factory builds on one new queue. _deviceBus is the
 * TagWriterServiceBus that owns the reader connection, and _serviceBus is the plain handler
 * endpoint. Send, Reply, Message and handler subscriptions go to _serviceBus. Endpoint and reading
 * IsActive come from _deviceBus, and so do handler-less subscriptions, which route those message
 * types to the reader. UnSubscribe and setting IsActive touch both. Dispose sets both fields to
 * null, so only Dispose and ResetMessageQueue may still be called after it.
 */
using Elronex.Device.Contracts;
using Elronex.ServiceBus;
using System;

namespace Elronex.Device.SLS.TagWriter
{
    /// <summary>
    /// One TWN4 reader on the bus: messages sent here go through the handler endpoint to the
    /// device endpoint, which talks to the reader; the reader's replies come back to the
    /// handler endpoint's subscribers.
    /// </summary>
    public class TagWriterDeviceServiceBus : ITagWriterDeviceServiceBus
    {
        /// <summary>
        /// The device endpoint from CreateTagWriterServiceBus; null after Dispose.
        /// </summary>
        private ITagWriterServiceBus _deviceBus;
        /// <summary>
        /// The handler endpoint that users send on and subscribe to; null after Dispose.
        /// </summary>
        private IServiceBus _serviceBus;
        private readonly object _syncObj = new object();

        public TagWriterDeviceServiceBus(string portName, IDevice device, ITagWriterFactory factory)
        {
            // A new GUID per instance gives each reader its own queue.
            var nameOfQueue = Guid.NewGuid().ToString();

            // With TagWriterFactory, creating this endpoint also sets up the communication and
            // opens the device.
            _deviceBus = factory.CreateTagWriterServiceBus(nameOfQueue, portName, device);

            // Both endpoints share nameOfQueue, so messages sent on the handler side can reach the
            // device side.
            _serviceBus = factory.CreateServiceBus(nameOfQueue, portName, device);
        }

        /// <summary>
        /// Each bus is disposed once; a second call finds both fields null and does nothing.
        /// </summary>
        public void Dispose()
        {
            lock (_syncObj)
            {
                if (_deviceBus != null)
                {
                    _deviceBus.Dispose();
                    _deviceBus = null;
                }

                if (_serviceBus != null)
                {
                    _serviceBus.Dispose();
                    _serviceBus = null;
                }
            }
        }

        public string Endpoint
        {
            get
            {
                lock (_syncObj)
                {
                    // The device side's name, which senders use to address the reader.
                    return _deviceBus.Endpoint;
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
        /// Reading returns only the device endpoint's state; the setter keeps both endpoints equal.
        /// </summary>
        public bool IsActive
        {
            get
            {
                lock (_syncObj)
                {
                    return _deviceBus.IsActive;
                }
            }
            set
            {
                lock (_syncObj)
                {
                    _serviceBus.IsActive = value;
                    _deviceBus.IsActive = value;

                    // Turning the reader off also drops its queued special messages, so a
                    // half-done multi-step request does not resume after reactivation. The nested
                    // lock in ResetMessageQueue is allowed because C# locks are reentrant on the
                    // same thread.
                    if (!value) ResetMessageQueue();
                }
            }
        }

        /// <summary>
        /// Not locked, unlike most members; it uses _serviceBus directly.
        /// </summary>
        public IMessageQueueItem Send(object message)
        {
            return _serviceBus.Send(message);
        }

        public IMessageQueueItem Send(object message, Priority priority)
        {
            return _serviceBus.Send(message, priority);
        }

        /// <summary>
        /// Replies also leave through the handler endpoint.
        /// </summary>
        public IMessageQueueItem Reply(object response)
        {
            return _serviceBus.Reply(response);
        }

        public void ResetMessageQueue()
        {
            lock (_syncObj)
            {
                // Does nothing once Dispose has cleared _deviceBus.
                _deviceBus?.ResetMessageQueue();
            }
        }

        /// <summary>
        /// Handler subscriptions go only to the handler endpoint; this returns the wrapper for
        /// chaining.
        /// </summary>
        public IServiceBus Subscribe<TMessage>(string senderEndpoint, Action<IMessageArgs, TMessage> handler) where TMessage : class
        {
            lock (_syncObj)
            {
                _serviceBus.Subscribe(senderEndpoint, handler);
            }

            return this;
        }

        public IServiceBus Subscribe<TMessage>(Action<IMessageArgs, TMessage> handler) where TMessage : class
        {
            lock (_syncObj)
            {
                _serviceBus.Subscribe(handler);
            }

            return this;
        }

        /// <summary>
        /// Forwards messages of this type from the handler endpoint to another bus.
        /// </summary>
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
        /// Removed from both endpoints, since either may hold a subscription for the type.
        /// </summary>
        public void UnSubscribe<TMessage>(string senderEndpoint) where TMessage : class
        {
            lock (_syncObj)
            {
                _serviceBus.UnSubscribe<TMessage>(senderEndpoint);
                _deviceBus.UnSubscribe<TMessage>(senderEndpoint);
            }
        }

        public void UnSubscribe<TMessage>() where TMessage : class
        {
            lock (_syncObj)
            {
                _serviceBus.UnSubscribe<TMessage>();
                _deviceBus.UnSubscribe<TMessage>();
            }
        }

        public void UnSubscribe<TMessage>(IServiceBus receiverServiceBus) where TMessage : class
        {
            lock (_syncObj)
            {
                _serviceBus.UnSubscribe<TMessage>(receiverServiceBus);
                _deviceBus.UnSubscribe<TMessage>(receiverServiceBus);
            }
        }

        /// <summary>
        /// Clears every subscription on both endpoints.
        /// </summary>
        public void UnSubscribe()
        {
            lock (_syncObj)
            {
                _serviceBus.UnSubscribe();
                _deviceBus.UnSubscribe();
            }
        }

        /// <summary>
        /// Registers the type on the device endpoint, whose handler passes each such message to the
        /// reader's communication.
        /// </summary>
        public ITagWriterDeviceServiceBus Subscribe<TMessage>(string senderEndpoint) where TMessage : class
        {
            lock (_syncObj)
            {
                _deviceBus.Subscribe<TMessage>(senderEndpoint);
            }

            return this;
        }

        /// <summary>
        /// The same as above, but messages are accepted from any sender.
        /// </summary>
        public ITagWriterDeviceServiceBus Subscribe<TMessage>() where TMessage : class
        {
            lock (_syncObj)
            {
                _deviceBus.Subscribe<TMessage>();
            }

            return this;
        }
    }
}

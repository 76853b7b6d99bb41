/*
 * Pairs two buses for one tag writer serial and exposes them as one ITagWriterServiceBus. A device
 * bus (TagWriterServiceBus on "tagwriterdevice_" plus the serial) owns the hardware link. A
 * handler ServiceBus (on "tagwriterhandler_" plus the serial) serves callers. Both get the same
 * new queue name. Handler and bus subscriptions, Send, Reply, Message and the queue name go to the
 * handler bus. The TagWriter-specific Subscribe overloads, Endpoint, ResetMessageQueue and
 * ApplyTargetDevice go to the device bus. IsActive, Dispose and UnSubscribe touch both. One lock
 * guards every member except Send, Reply and ApplyTargetDevice.
 */
using Elronex.Device.TagWriter.Messages;
using Elronex.Device.TagWriter.SpecialMessages;
using Elronex.ServiceBus;
using System;

namespace Elronex.Device.TagWriter
{
    public class TagWriterDeviceServiceBus : ITagWriterServiceBus
    {
        private ITagWriterServiceBus _deviceBus;
        private IServiceBus _serviceBus;
        private readonly object _syncObj = new object();

        public TagWriterDeviceServiceBus(string serial, int index)
        {
            // A fresh GUID gives each instance a queue name of its own, which both inner buses are
            // then built with.
            var nameOfQueue = Guid.NewGuid().ToString();

            _deviceBus = new TagWriterServiceBus("tagwriterdevice_" + serial, nameOfQueue, serial, index);

            _serviceBus = new ServiceBus.ServiceBus("tagwriterhandler_" + serial, nameOfQueue);
        }

        public TagWriterDeviceServiceBus(string serial, int index, Contracts.IDevice device)
        {
            var nameOfQueue = Guid.NewGuid().ToString();

            // Passing an existing device means the device bus builds no FTDI or device of its own
            // and wraps this one.
            _deviceBus = new TagWriterServiceBus("tagwriterdevice_" + serial, nameOfQueue, serial, index, device);

            _serviceBus = new ServiceBus.ServiceBus("tagwriterhandler_" + serial, nameOfQueue);
        }

        public void ApplyTargetDevice(TargetDevice targetDevice)
        {
            _deviceBus.ApplyTargetDevice(targetDevice);
        }

        public void Dispose()
        {
            // Fields are nulled under the lock, so a second Dispose does nothing. Other members,
            // apart from ResetMessageQueue, dereference the fields without a check and must not be
            // used after Dispose.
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
                    // Endpoint comes from the device bus, while Message and
                    // AttachedMessageQueueName below come from the handler bus.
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

        public bool IsActive
        {
            get
            {
                lock (_syncObj)
                {
                    // Reads only the device bus, although the setter changes both.
                    return _deviceBus.IsActive;
                }
            }
            set
            {
                lock (_syncObj)
                {
                    _serviceBus.IsActive = value;
                    _deviceBus.IsActive = value;

                    // Turning the bus off also drops any composite exchange in progress on the
                    // device communication, so it does not carry on after reactivation.
                    if (!value) ResetMessageQueue();
                }
            }
        }

        public IMessageQueueItem Send(object message)
        {
            // Send and Reply are not locked and always go to the handler bus.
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
        /// Resets the MessageQueue of a special message handler
        /// </summary>
        public void ResetMessageQueue()
        {
            lock (_syncObj)
            {
                _deviceBus?.ResetMessageQueue();
            }
        }

        public IServiceBus Subscribe<TMessage>(string senderEndpoint, Action<IMessageArgs, TMessage> handler) where TMessage : class
        {
            lock (_syncObj)
            {
                _serviceBus.Subscribe(senderEndpoint, handler);
            }

            // Returns this facade rather than the inner bus, so chained calls keep going through
            // the lock and the routing here.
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

        public void UnSubscribe<TMessage>(string senderEndpoint) where TMessage : class
        {
            lock (_syncObj)
            {
                // Removes the subscription from both buses, because subscriptions may have been
                // placed on either.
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

        public void UnSubscribe()
        {
            lock (_syncObj)
            {
                _serviceBus.UnSubscribe();
                _deviceBus.UnSubscribe();
            }
        }

        public ITagWriterServiceBus Subscribe<TMessage>(string senderEndpoint) where TMessage : class
        {
            lock (_syncObj)
            {
                // Registers on the device bus, which forwards each received TMessage to the
                // hardware.
                _deviceBus.Subscribe<TMessage>(senderEndpoint);
            }

            return this;
        }

        public ITagWriterServiceBus Subscribe<TMessage>() where TMessage : class
        {
            lock (_syncObj)
            {
                _deviceBus.Subscribe<TMessage>();
            }

            return this;
        }
    }
}

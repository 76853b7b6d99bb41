/*
 * Service bus for tag writer devices; each Subscribe returns the bus itself so calls can be
 * chained, optionally naming a sender endpoint, and the message queue can be reset.
 */
using System;
using Elronex.ServiceBus;

namespace Elronex.Device.SLS.TagWriter
{
    public interface ITagWriterDeviceServiceBus : IServiceBus, IMessageQueueSubscriber, IDisposable
    {
        ITagWriterDeviceServiceBus Subscribe<TMessage>(string senderEndpoint) where TMessage : class;
        ITagWriterDeviceServiceBus Subscribe<TMessage>() where TMessage : class;
        
        void ResetMessageQueue();
    }
}

/*
 * Extends the service bus and queue subscriber contracts. It re-declares both Subscribe overloads
 * to return this interface, so subscription calls can be chained without casting.
 */
using Elronex.Device.TagWriter.Messages;
using Elronex.ServiceBus;

namespace Elronex.Device.TagWriter
{
    public interface ITagWriterServiceBus : IServiceBus, IMessageQueueSubscriber
    {
        new ITagWriterServiceBus Subscribe<TMessage>(string senderEndpoint) where TMessage : class;

        new ITagWriterServiceBus Subscribe<TMessage>() where TMessage : class;

        void ApplyTargetDevice(TargetDevice targetDevice);

        void ResetMessageQueue();
    }
}

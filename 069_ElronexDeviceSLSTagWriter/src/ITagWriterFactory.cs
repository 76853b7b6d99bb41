/*
 * Builds service buses for a device on a named message queue and port, either as a plain
 * IServiceBus or as the tag-writer-specific ITagWriterServiceBus.
 */
using Elronex.Device.Contracts;
using Elronex.ServiceBus;

namespace Elronex.Device.SLS.TagWriter
{
    public interface ITagWriterFactory
    {
        IServiceBus CreateServiceBus(string messageQueueName, string portName, IDevice device);
        ITagWriterServiceBus CreateTagWriterServiceBus(string messageQueueName, string portName, IDevice device);
    }
}

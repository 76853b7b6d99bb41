using Elronex.Device.Contracts;
using Elronex.ServiceBus;

namespace Elronex.Device.SLS.TagWriter
{
    /// <summary>
    /// Creates the two endpoints of a TWN4 reader on one message queue: the device endpoint that
    /// talks to the reader and the handler endpoint its users subscribe to.
    /// </summary>
    public class TagWriterFactory : ITagWriterFactory
    {
        public virtual IServiceBus CreateServiceBus(string messageQueueName, string portName, IDevice device)
        {
            return new ServiceBus.ServiceBus("tagwriterhandler_" + portName, messageQueueName);
        }

        public virtual ITagWriterServiceBus CreateTagWriterServiceBus(string messageQueueName, string portName, IDevice device)
        {
            var serviceBus = new TagWriterServiceBus("tagwriterdevice_" + portName, messageQueueName);
            serviceBus.Initialize(device, portName);
            return serviceBus;
        }
    }
}

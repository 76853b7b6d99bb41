using System;
using Elronex.AlphaService.Contracts;
using Elronex.ServiceBus;

namespace Elronex.AlphaService.G1.Bt.Tests
{
    /// <summary>Creates buses on one internal queue, as alphaCONTROL's G1 and M1 service bus factories do.</summary>
    internal class QueueBusFactory : IServiceBusFactory
    {
        private readonly string _queue;

        public QueueBusFactory(string queue)
        {
            _queue = queue;
        }

        public IServiceBus Create(string nameOfEndpoint)
        {
            return new ServiceBus.ServiceBus(nameOfEndpoint, _queue);
        }

        public IServiceBus Create(string nameOfEndpoint, string nameOfMessageQueue)
        {
            return new ServiceBus.ServiceBus(nameOfEndpoint, _queue);
        }

        public IServiceBus Create(string nameOfEndpoint, string nameOfMessageQueue, IMessageQueueFactory messageQueueFactory)
        {
            return new ServiceBus.ServiceBus(nameOfEndpoint, _queue, messageQueueFactory);
        }

        public IServiceBus Create(Library.ITcpClient tcpClient)
        {
            throw new NotSupportedException();
        }
    }
}

/*
 * Creates IServiceBus instances for named endpoints or for an existing TCP client. The first three
 * overloads forward their arguments unchanged to the matching ServiceBus constructor. The TCP
 * overload wraps the client in a TcpClientServiceBus with a new TcpSerializer. Each call returns a
 * new bus object.
 */
using Elronex.AlphaService.Messages;
using Elronex.ServiceBus;
using Elronex.AlphaService.Contracts;
using Elronex.Library;

namespace Elronex.AlphaControl.TechnicalServices
{
    public class ServiceBusFactory : IServiceBusFactory
    {
        #region IServiceBusFactory Members

        public IServiceBus Create(string nameOfEndpoint)
        {
            return new ServiceBus.ServiceBus(nameOfEndpoint);
        }

        public IServiceBus Create(string nameOfEndpoint, string nameOfMessageQueue)
        {
            return new ServiceBus.ServiceBus(nameOfEndpoint, nameOfMessageQueue);
        }

        public IServiceBus Create(string nameOfEndpoint, string nameOfMessageQueue, IMessageQueueFactory messageQueueFactory)
        {
            return new ServiceBus.ServiceBus(nameOfEndpoint, nameOfMessageQueue, messageQueueFactory);
        }

        public IServiceBus Create(ITcpClient tcpClient)
        {
            return new TcpClientServiceBus(tcpClient, new TcpSerializer());
        }

        #endregion
    }
}

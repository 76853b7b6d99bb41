/*
 * Contract for building service bus instances from an endpoint name, optionally with a queue name
 * and a queue factory, or from a TCP client.
 */
using Elronex.Library;
using Elronex.ServiceBus;

namespace Elronex.AlphaService.Contracts
{
    public interface IServiceBusFactory
    {
        IServiceBus Create(string nameOfEndpoint);
        IServiceBus Create(string nameOfEndpoint, string nameOfMessageQueue);
        IServiceBus Create(string nameOfEndpoint, string nameOfMessageQueue, IMessageQueueFactory messageQueueFactory);
        /// <summary>
        /// This overload takes a connection instead of an endpoint name.
        /// </summary>
        IServiceBus Create(ITcpClient tcpClient);
    }
}

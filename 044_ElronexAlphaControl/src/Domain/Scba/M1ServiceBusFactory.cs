/*
 * Builds ServiceBus instances for a named endpoint on a message queue name that each subclass
 * fixes. G1ServiceBusFactory and M1ServiceBusFactory differ only in that queue name. Both are
 * exported for MEF as non-shared parts, so each import gets its own factory.
 */
using Elronex.ServiceBus;
using System.ComponentModel.Composition;

namespace Elronex.AlphaControl.Domain.Scba
{
    public abstract class ScbaServiceBusFactory : IScbaServiceBusFactory
    {
        /// <summary>
        /// Set once by the subclass constructor and passed to every bus this factory creates.
        /// </summary>
        protected string messageQueueName;
        protected ScbaServiceBusFactory(string messageQueueName)
        {
            this.messageQueueName = messageQueueName;
        }
        public IServiceBus Create(string nameOfEndpoint)
        {
            return new ServiceBus.ServiceBus(nameOfEndpoint, messageQueueName);
        }

        public IServiceBus Create(string nameOfEndpoint, string nameOfMessageQueue)
        {
            return new ServiceBus.ServiceBus(nameOfEndpoint, messageQueueName);
        }

        public IServiceBus Create(string nameOfEndpoint, string nameOfMessageQueue, IMessageQueueFactory messageQueueFactory)
        {
            // This overload also hands the given message queue factory to the bus.
            return new ServiceBus.ServiceBus(nameOfEndpoint, messageQueueName, messageQueueFactory);
        }

        public IServiceBus Create(Library.ITcpClient tcpClient)
        {
            // Buses over a TCP client cannot be made here; this overload always throws
            // NotSupportedException.
            throw new System.NotSupportedException();
        }
    }

    [Export(typeof(IG1ServiceBusFactory))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class G1ServiceBusFactory : ScbaServiceBusFactory, IG1ServiceBusFactory
    {
        private const string MESSAGE_QUEUE_NAME = "alphaControl.Internal.G1";

        public G1ServiceBusFactory() : base(MESSAGE_QUEUE_NAME) { }
    }

    [Export(typeof(IM1ServiceBusFactory))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class M1ServiceBusFactory : ScbaServiceBusFactory, IM1ServiceBusFactory
    {
        private const string MESSAGE_QUEUE_NAME = "alphaControl.Internal.M1";
        
        public M1ServiceBusFactory() : base(MESSAGE_QUEUE_NAME) { }
    }
}

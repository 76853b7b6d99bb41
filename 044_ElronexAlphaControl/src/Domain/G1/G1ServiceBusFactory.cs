/*
 * Creates service buses for G1 traffic, one new ServiceBus for each call. Every Create overload
 * uses the fixed MESSAGE_QUEUE_NAME, so a nameOfMessageQueue argument does not change the result.
 * The NonShared creation policy gives each importer its own factory instance.
 */
using System.ComponentModel.Composition;
using Elronex.AlphaControl.Domain.AlphaService;
using Elronex.AlphaService.Contracts;
using Elronex.ServiceBus;

using IServiceBusFactory = Elronex.AlphaService.Contracts.IServiceBusFactory;

namespace Elronex.AlphaControl.Domain.G1
{
    [Export(typeof(IG1ServiceBusFactory))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class G1ServiceBusFactory : IG1ServiceBusFactory, IServiceBusFactory
    {
        /// <summary>
        /// The queue name that every bus from this factory is built with.
        /// </summary>
        private const string MESSAGE_QUEUE_NAME = "alphaControl.Internal.G1";

        #region IServiceBusFactory Members - Public Methods

        public IServiceBus Create(
            string nameOfEndpoint
        )
        {
            return new Elronex.ServiceBus.ServiceBus(
                nameOfEndpoint,
                MESSAGE_QUEUE_NAME
            );
        }

        public IServiceBus Create(
            string nameOfEndpoint,
            string nameOfMessageQueue
        )
        {
            return new Elronex.ServiceBus.ServiceBus(
                nameOfEndpoint,
                MESSAGE_QUEUE_NAME
            );
        }

        /// <summary>
        /// Only this overload passes a message queue factory on to the bus.
        /// </summary>
        public IServiceBus Create(
            string nameOfEndpoint,
            string nameOfMessageQueue,
            IMessageQueueFactory messageQueueFactory
        )
        {
            return new Elronex.ServiceBus.ServiceBus(
                nameOfEndpoint,
                MESSAGE_QUEUE_NAME,
                messageQueueFactory
            );
        }

        #endregion
    } // end G1ServiceBusFactory class
} // end G1 namespace

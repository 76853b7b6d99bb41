/*
 * Queries or switches the tag writer add-in by sending messages on the personal network service's
 * queue, and reports the result through ActionFinished. The constructor reads the computer's
 * unique id and opens a bus with a fresh endpoint name. Each request carries that id and waits up
 * to five seconds for a response, which is handled asynchronously. The handler passes on only
 * responses whose guid matches this computer. Dispose releases the bus.
 */
#region

using System;
using Elronex.A2.Core.AlphaPersonalNetwork;
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.Messages;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.Library.Licensing;
using Elronex.ServiceBus;

#endregion

namespace Elronex.A2.Core.AlphaPersonalNetwork
{
    public sealed class TagWriterSwitchingService : IDisposable
    {
        private IServiceBus alphaServiceBus;
        private readonly Guid mySystemGUID;

        /// <summary>
        /// Called with the result of each matching response; while it is null, results are dropped.
        /// </summary>
        public Action<TagWriterActivate> ActionFinished { get; set; }

        public TagWriterSwitchingService()
        {
            mySystemGUID = Computer.UniqueIdOfComputer();

            // A new GUID per instance gives each instance its own endpoint.
            var endpointName = Guid.NewGuid().ToString();
            // Needs the network service and a bus factory to be registered in ServiceLocator
            // before construction.
            var messageQueueName = ServiceLocator.Instance.Resolve<IAlphaPersonalNetworkService>().ServiceBusMessageQueueName;
            alphaServiceBus = ServiceLocator.Instance.Resolve<IServiceBusFactory>().Create(endpointName, messageQueueName);
        }

        public void QueryTagWriterAddin()
        {
            alphaServiceBus.Message
                .Await<MessageSwitchTagWriterAddinResponse>(TimeSpan.FromSeconds(5)).ExecuteAsync(ProcessMessageSwitchTagWriterAddinResponse)
                .Send(new MessageSwitchTagWriterAddin
                {
                    guid = mySystemGUID.ToByteArray(),
                    Action = TagWriterActivate.Query
                });
        }
        
        public void SwitchTagWriterAddin(DeviceTypes tagWriterDeviceType)
        {
            alphaServiceBus.Message
                .Await<MessageSwitchTagWriterAddinResponse>(TimeSpan.FromSeconds(5)).ExecuteAsync(ProcessMessageSwitchTagWriterAddinResponse)
                .Send(new MessageSwitchTagWriterAddin
                {
                    guid = mySystemGUID.ToByteArray(),
                    Action = MapTagWriterActivate(tagWriterDeviceType)
                });
        }

        private void ProcessMessageSwitchTagWriterAddinResponse(IMessageArgs args, MessageSwitchTagWriterAddinResponse response)
        {
            // Responses meant for other computers on the same queue are ignored.
            if (response != null && mySystemGUID.Equals(new Guid(response?.guid)))
            {
                // A missing Result is reported as Inactive.
                var result = response?.Result ?? TagWriterActivate.Inactive;
                ActionFinished?.Invoke(result);
            }
        }

        /// <summary>
        /// Eranio maps to Eranio, and both EraX and FlimaX map to EraX; any other type sends
        /// Inactive.
        /// </summary>
        private TagWriterActivate MapTagWriterActivate(DeviceTypes tagWriterDeviceType)
        {
            switch (tagWriterDeviceType)
            {
                case DeviceTypes.Eranio:
                    return TagWriterActivate.Eranio;
                case DeviceTypes.EraX:
                case DeviceTypes.FlimaX:
                    return TagWriterActivate.EraX;
                default:
                    return TagWriterActivate.Inactive;
            }
        }
        
        public void Dispose()
        {
            TypeExtensions.SafeDispose(ref alphaServiceBus);
        }
    }
}

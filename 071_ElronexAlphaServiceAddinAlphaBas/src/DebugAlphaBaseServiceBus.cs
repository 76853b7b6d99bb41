/*
 * Device bus for debug devices. It behaves like AlphaBaseServiceBus, but on the first active idle
 * tick that has a communication channel it sends a DebugMessageConnect wrapped in an
 * AlphaBaseMessage. It builds its communication from debug serializer, deserializer and buffer
 * types. Each constructor passes its arguments straight through to the matching base overload,
 * with or without an IDevice, active flag, queue name or queue factory.
 */
using Elronex.Device.AlphaBase;
using Elronex.Device.AlphaBase.Messages;
using Elronex.Device.Contracts;
using Elronex.ServiceBus;

namespace Elronex.AlphaService.Addin.AlphaBase
{
    public class DebugAlphaBaseServiceBus : AlphaBaseServiceBus
    {
        /// <summary>
        /// Cleared only after a send succeeds, so the connect message goes out once per instance.
        /// </summary>
        private bool _isFirstMessage = true;

        /// <summary>
        /// Pass-through constructors; AlphaBaseFactory uses the overload taking endpoint, queue
        /// name, serial id, index and device.
        /// </summary>
        public DebugAlphaBaseServiceBus(string nameOfEndpoint, string serialId, int index)
            : base(nameOfEndpoint, serialId, index)
        {
        }

        public DebugAlphaBaseServiceBus(string nameOfEndpoint, string serialId, int index, IDevice device)
            : base(nameOfEndpoint, serialId, index, device)
        {
        }

        public DebugAlphaBaseServiceBus(string nameOfEndpoint, bool isActive, string serialId, int index)
            : base(nameOfEndpoint, isActive, serialId, index)
        {
        }

        public DebugAlphaBaseServiceBus(string nameOfEndpoint, bool isActive, string serialId, int index, IDevice device)
            : base(nameOfEndpoint, isActive, serialId, index, device)
        {
        }

        public DebugAlphaBaseServiceBus(string nameOfEndpoint, string nameOfMessageQueue, string serialId, int index)
            : base(nameOfEndpoint, nameOfMessageQueue, serialId, index)
        {
        }

        public DebugAlphaBaseServiceBus(string nameOfEndpoint, string nameOfMessageQueue, string serialId, int index
                                        , IDevice device)
            : base(nameOfEndpoint, nameOfMessageQueue, serialId, index, device)
        {
        }

        public DebugAlphaBaseServiceBus(string nameOfEndpoint, string nameOfMessageQueue, bool isActive, string serialId
                                        , int index)
            : base(nameOfEndpoint, nameOfMessageQueue, isActive, serialId, index)
        {
        }

        public DebugAlphaBaseServiceBus(string nameOfEndpoint, string nameOfMessageQueue, bool isActive,
            string serialId, int index, IDevice device)
            : base(nameOfEndpoint
                   , nameOfMessageQueue, isActive, serialId, index, device)
        {
        }

        public DebugAlphaBaseServiceBus(string nameOfEndpoint, string nameOfMessageQueue
                                        , IMessageQueueFactory messageQueueFactory, string serialId, int index)
            : base(nameOfEndpoint, nameOfMessageQueue, messageQueueFactory, serialId, index)
        {
        }

        public DebugAlphaBaseServiceBus(string nameOfEndpoint, string nameOfMessageQueue
                                        , IMessageQueueFactory messageQueueFactory, string serialId, int index, IDevice device)
            : base(nameOfEndpoint, nameOfMessageQueue, messageQueueFactory, serialId, index, device)
        {
        }

        public DebugAlphaBaseServiceBus(string nameOfEndpoint, string nameOfMessageQueue
                                        , IMessageQueueFactory messageQueueFactory, bool isActive, string serialId, int index)
            : base(nameOfEndpoint, nameOfMessageQueue, messageQueueFactory, isActive, serialId, index)
        {
        }

        public DebugAlphaBaseServiceBus(string nameOfEndpoint, string nameOfMessageQueue, IMessageQueueFactory messageQueueFactory
                                        , bool isActive, string serialId, int index, IDevice device)
            : base(nameOfEndpoint
                   , nameOfMessageQueue, messageQueueFactory, isActive, serialId, index, device)
        {
        }

        /// <summary>
        /// An inactive bus returns before base.OnIdle, so no base idle work runs while IsActive is
        /// false.
        /// </summary>
        public override void OnIdle()
        {
            if (!IsActive)
            {
                return;
            }

            // Any exception from Send is swallowed, leaving _isFirstMessage true so the next
            // active idle tick tries again, and base.OnIdle still runs.
            try
            {
                // Until Communication is set, each tick skips the send and only runs base.OnIdle.
                if (_isFirstMessage && Communication != null)
                {
                    Communication.Send(new AlphaBaseMessage(new DebugMessageConnect()));
                    _isFirstMessage = false;
                }
            }
            catch
            {
            }
            base.OnIdle();
        }

        /// <summary>
        /// Uses the given device and surrogates but supplies debug serializer, deserializer and
        /// buffer types for the communication.
        /// </summary>
        protected override ICommunication CreateCommunication(IDevice device
                                                                        , SurrogateDictionary surrogates)
        {
            return new AlphaBaseCommunication(device, new DebugSerializer(surrogates)
                                                      , new DebugDeserializer(surrogates), new DebugAlphaBaseBuffer());
        }
    }
}

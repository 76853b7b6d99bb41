using Elronex.Device.Contracts;
using Elronex.Device.SLS.TagWriter.Messages;
using Elronex.Library;
using Elronex.ServiceBus;
using NLog;

namespace Elronex.Device.SLS.TagWriter
{
    /// <summary>
    /// Device endpoint of a TWN4 reader: subscribed messages are written to the reader, and on
    /// each idle round the next reply (or progress of a running request) is published.
    /// </summary>
    public class TagWriterServiceBus : ServiceBus.ServiceBus, IIdleNotification, ITagWriterServiceBus
    {
        private static readonly Logger Logger = NLogManager.GetLogger(typeof(TagWriterServiceBus));

        private readonly SurrogateDictionary _surrogates = new SurrogateDictionary();
        private TagWriterDeviceCommunication _communication;

        public TagWriterServiceBus(string nameOfEndpoint, string nameOfMessageQueue) : base(nameOfEndpoint, nameOfMessageQueue)
        {
        }

        public void Initialize(IDevice device, string portName)
        {
            Logger.Debug("Initializing tag writer on {0}", portName);
            _communication = new TagWriterDeviceCommunication(device, new Serializer(_surrogates), new Deserializer(_surrogates), new ByteBuffer());

            device.Open();
        }

        protected override void Dispose(bool disposing)
        {
            if (_communication != null)
            {
                _communication.Dispose();
                _communication = null;
            }

            base.Dispose(disposing);
        }

        public void ResetMessageQueue()
        {
            _communication?.ClearSpecialMessageHandler();
        }

        /// <summary>
        /// Reads without waiting: the reader only speaks when asked, and a wait here would hold up
        /// the message queue.
        /// </summary>
        public virtual void OnIdle()
        {
            if (!IsActive || _communication == null) return;

            var message = _communication.Receive(0) as TagWriterMessage;
            if (message?.Object != null)
            {
                Send(new MessageQueueItem()
                {
                    Message = message.Object
                });
            }
        }

        public ITagWriterDeviceServiceBus Subscribe<TMessage>(string senderEndpoint) where TMessage : class
        {
            base.Subscribe<TMessage>(senderEndpoint, (args, message) =>
            {
                _communication.Send(new TagWriterMessage { Object = message });
            });

            return this;
        }

        public ITagWriterDeviceServiceBus Subscribe<TMessage>() where TMessage : class
        {
            base.Subscribe<TMessage>((args, message) =>
            {
                _communication.Send(new TagWriterMessage { Object = message });
            });

            return this;
        }
    }
}

/*
 * A ServiceBus tied to one tag writer. Construction builds a TagWriterDeviceCommunication whose
 * serializer and deserializer share one SurrogateDictionary, then opens the device.
 * Subscribe<TMessage> forwards bus messages of that type to the device, wrapped in a
 * TagWriterMessage. OnIdle polls the device without waiting and puts any decoded object back on
 * the bus. ApplyTargetDevice pushes the target to the surrogates and to the communication. The
 * constructors differ only in the base arguments and in whether a device is passed in or built
 * here.
 */
using Elronex.Device.Ftdi;
using Elronex.Device.TagWriter.Messages;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.ServiceBus;
using NLog;
using System;
using System.Linq;

namespace Elronex.Device.TagWriter
{
    public class TagWriterServiceBus : ServiceBus.ServiceBus, IIdleNotification, ITagWriterServiceBus
    {
        private static readonly Logger Logger = NLogManager.GetLogger(typeof(TagWriterServiceBus));

        /// <summary>
        /// One instance is shared by the serializer and the deserializer, so changes made by
        /// ApplyTargetDevice reach both.
        /// </summary>
        private readonly SurrogateDictionary _surrogates = new SurrogateDictionary();
        private Contracts.ICommunication _communication;
        /// <summary>
        /// Set only when this bus built the FTDI and device itself. A device passed to a
        /// constructor is not stored here and is not disposed by this class.
        /// </summary>
        private Elronex.Ftdi.IFtdi _ownFtdi;
        private Contracts.IDevice _ownDevice;

        #region Ctor
        public TagWriterServiceBus(string nameOfEndpoint, string serialId, int index) : base(nameOfEndpoint)
        {
            // Builds and owns its own FTDI and device for the serial.
            Initialize(serialId, index);
        }

        public TagWriterServiceBus(string nameOfEndpoint, string serialId, int index, Contracts.IDevice device) : base(nameOfEndpoint)
        {
            Initialize(device, serialId, index);
        }

        public TagWriterServiceBus(string nameOfEndpoint, bool isActive, string serialId, int index) : base(nameOfEndpoint, isActive)
        {
            Initialize(serialId, index);
        }

        public TagWriterServiceBus(string nameOfEndpoint, bool isActive, string serialId, int index, Contracts.IDevice device) : base(nameOfEndpoint, isActive)
        {
            Initialize(device, serialId, index);
        }

        public TagWriterServiceBus(string nameOfEndpoint, string nameOfMessageQueue, string serialId, int index) : base(nameOfEndpoint, nameOfMessageQueue)
        {
            Initialize(serialId, index);
        }

        public TagWriterServiceBus(string nameOfEndpoint, string nameOfMessageQueue, string serialId, int index, Contracts.IDevice device)
            : base(nameOfEndpoint, nameOfMessageQueue)
        {
            Initialize(device, serialId, index);
        }

        public TagWriterServiceBus(string nameOfEndpoint, string nameOfMessageQueue, bool isActive, string serialId, int index) : base(nameOfEndpoint, nameOfMessageQueue, isActive)
        {
            Initialize(serialId, index);
        }

        public TagWriterServiceBus(string nameOfEndpoint, string nameOfMessageQueue, bool isActive, string serialId, int index, Contracts.IDevice device)
            : base(nameOfEndpoint, nameOfMessageQueue, isActive)
        {
            Initialize(device, serialId, index);
        }

        public TagWriterServiceBus(string nameOfEndpoint, string nameOfMessageQueue, IMessageQueueFactory messageQueueFactory, string serialId, int index)
            : base(nameOfEndpoint, nameOfMessageQueue, messageQueueFactory)
        {
            Initialize(serialId, index);
        }

        public TagWriterServiceBus(string nameOfEndpoint, string nameOfMessageQueue, IMessageQueueFactory messageQueueFactory, string serialId, int index, Contracts.IDevice device)
            : base(nameOfEndpoint, nameOfMessageQueue, messageQueueFactory)
        {
            Initialize(device, serialId, index);
        }

        public TagWriterServiceBus(string nameOfEndpoint, string nameOfMessageQueue, IMessageQueueFactory messageQueueFactory, bool isActive, string serialId, int index)
            : base(nameOfEndpoint, nameOfMessageQueue, messageQueueFactory, isActive)
        {
            Initialize(serialId, index);
        }

        public TagWriterServiceBus(string nameOfEndpoint, string nameOfMessageQueue, IMessageQueueFactory messageQueueFactory, bool isActive, string serialId, int index, Contracts.IDevice device)
            : base(nameOfEndpoint, nameOfMessageQueue, messageQueueFactory, isActive)
        {
            Initialize(device, serialId, index);
        }

        #endregion

        #region Overriden Methods

        protected override void Dispose(bool disposing)
        {
            // Releases the communication first, then the device, then the FTDI it wraps, and
            // finally the base bus.
            if (_communication != null)
            {
                _communication.Dispose();
                _communication = null;
            }

            if (_ownDevice != null)
            {
                _ownDevice.Dispose();
                _ownDevice = null;
            }

            if (_ownFtdi != null)
            {
                _ownFtdi.Dispose();
                _ownFtdi = null;
            }

            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Resets the MessageQueue of a special message handler
        /// 
        /// </summary>
        public void ResetMessageQueue()
        {
            // Only TagWriterDeviceCommunication has a special message handler; any other
            // communication is left as it is.
            if (_communication != null)
            {
                if (_communication is TagWriterDeviceCommunication deviceCommunication)
                {
                    deviceCommunication.ClearSpecialMessageHandler();
                }
            }
        }

        #region IIdleNotification
        public virtual void OnIdle()
        {
            // An inactive bus reads nothing, so replies stay with the device until it is active
            // again.
            if (!IsActive) return;

            if (_communication != null)
            {
                // Reads what the device has sent without waiting: the idle call runs on the queue's
                // thread, and waiting here for a silent writer kept the requests queued for it
                // from ever being sent.
                var message = _communication.Receive(0) as TagWriterMessage;
                // Null both when nothing has arrived and when the result is not a
                // TagWriterMessage.
                if (message != null)
                {
                    // Puts the decoded object on the queue as a new item, so subscribers for its
                    // type receive it like any other message.
                    Send(new MessageQueueItem()
                    {
                        Message = message.Object
                    });
                }
            }
        }

        #endregion

        public void ApplyTargetDevice(TargetDevice targetDevice)
        {
            // Updates every surrogate that implements IAlphaScoutMessageSurrogate, such as the
            // get-settings special message, so later requests are built for the new target.
            _surrogates.Items.OfType<IAlphaScoutMessageSurrogate>().ForEach(item => item.Device = targetDevice);

            if (_communication is TagWriterDeviceCommunication deviceCommunication)
                deviceCommunication.Device = targetDevice;
        }

        public ITagWriterServiceBus Subscribe<TMessage>(string senderEndpoint) where TMessage : class
        {
            // The handler writes to _communication, which is null after Dispose, so messages
            // delivered after disposal would throw.
            base.Subscribe<TMessage>(senderEndpoint, (args, message) =>
            {
                _communication.Send(new TagWriterMessage { Object = message });
            });

            return this;
        }

        public ITagWriterServiceBus Subscribe<TMessage>() where TMessage : class
        {
            base.Subscribe<TMessage>((args, message) =>
            {
                _communication.Send(new TagWriterMessage { Object = message });
            });

            return this;
        }

        /// <summary>
        /// The serial-only path creates the FTDI and device and keeps them for Dispose; the other
        /// overload uses the device as given.
        /// </summary>
        private void Initialize(string serialId, int index)
        {
            _ownFtdi = new Elronex.Ftdi.FTDI();
            _ownDevice = new TagWriterDevice(_ownFtdi, serialId, index);

            Initialize(_ownDevice, serialId, index);
        }

        private void Initialize(Contracts.IDevice device, string serialId, int index)
        {
            // The same surrogate dictionary goes to both the serializer and the deserializer.
            _communication = new TagWriterDeviceCommunication(device, new Serializer(_surrogates), new Deserializer(_surrogates), new TagWriterBuffer());

            // The device is opened during construction, so an error from Open escapes the
            // constructor.
            device.Open();
        }
    }
}

/*
 * Watches a tag writer for an ISO15693 tag and reports to the client when one arrives or leaves.
 * Connect replies to the client and starts a timer that requests a tag search every 1200 ms.
 * Process ignores search responses that do not change the state; on a change it beeps, raises an
 * M1DiscoverTagResponse through SendMessageFromDevice and has the writer reset its device queue.
 * The raised event feeds back into TagWriter, which forwards the result to the connected client.
 */
using System;
using Elronex.Device.SLS.TagWriter.Messages;
using Elronex.AlphaService.Messages;
using Elronex.Library;
using Elronex.ServiceBus;
using Elronex.Library.Extensions;

namespace Elronex.AlphaService.Addin.SLS
{
    public class TagWriterHandlerM1 : ITagWriterHandler, IDisposable
    {
        /// <summary>
        /// States are compared with &lt; and &gt;=, so TagDiscovered must stay the highest value.
        /// </summary>
        internal enum AttachedInstrumentState
        {
            None,
            TagRequesting,
            TagDiscovered,
        }

        private const int DISCOVERY_INTERVAL_IN_MSEC = 1200;

        private readonly NLog.Logger _logger;
        private ITagWriter _tagWriter;
        private System.Threading.Timer _instrumentDiscoveryTimer;
        private AttachedInstrumentState _attachedInstrumentState;


        public event SendMessageFromDeviceEventHandler SendMessageFromDevice;

        public TagWriterHandlerM1()
        {
            _logger = NLogManager.GetLogger(GetType(), "M1TagWriter");
        }

        ~TagWriterHandlerM1()
        {
            Dispose();
            _logger.Debug("Finishing");
        }

        /// <summary>
        /// Stops the discovery timer and drops the writer, so any tick still running afterwards
        /// finds no writer and sends nothing.
        /// </summary>
        public void Dispose()
        {
            _logger.Debug("Disposing");

            _instrumentDiscoveryTimer.SafeDispose();
            _tagWriter = null;
        }

        /// <summary>
        /// Needs SubscribeServiceBus first, since the reply goes through the writer's service bus.
        /// The reply names the writer's Guid as serial_id; the timer is created only once and first
        /// fires immediately, because its due time is 0.
        /// </summary>
        public void Connect(string senderEndpoint)
        {            
            _tagWriter.ServiceBus.Send(new MessageQueueItem() {ReceiverEndpoint = senderEndpoint, SenderEndpoint = _tagWriter.ServiceBus.Endpoint, Message = new ConnectToM1TagWriterResponse() { serial_id = _tagWriter.Id.ToString(), details = _tagWriter.VersionString, state = ConnectToDeviceState.DeviceConnectMessageAccepted }});

            if (_instrumentDiscoveryTimer == null)
            {
                _instrumentDiscoveryTimer = new System.Threading.Timer(DoDiscoveryTimerCallback, null, 0, DISCOVERY_INTERVAL_IN_MSEC);
            }            
        }

        public void SubscribeServiceBus(ITagWriter tagWriter)
        {
            _tagWriter = tagWriter;
        }

        /// <summary>
        /// Entering None or TagRequesting resets the device message queue. The writer is read into
        /// a local, so a concurrent Dispose cannot null it between the check and the call.
        /// </summary>
        private void ChangeAttachedInstrumentStateTo(AttachedInstrumentState state)
        {
            _attachedInstrumentState = state;
            var tagWriter = _tagWriter;
            if ((_attachedInstrumentState < AttachedInstrumentState.TagDiscovered) && (tagWriter != null) && (tagWriter.Device != null))
            {
                tagWriter.Device.ResetMessageQueue();
            }
        }

        /// <summary>
        /// Only TWN4SearchTagResponse is handled. Any other type returns false and TagWriter
        /// forwards it to the client, which is how this handler's own M1DiscoverTagResponse reaches
        /// it.
        /// </summary>
        public bool Process(IMessageArgs args, object message)
        {
            return Process(message as TWN4SearchTagResponse);
        }

        private bool Process(TWN4SearchTagResponse message)
        {
            if (message == null)
            {
return false;
            }

            // A response that changes nothing is consumed silently: a found tag while already
            // TagDiscovered, or no tag while below TagDiscovered.
            if ((message.result && (_attachedInstrumentState >= AttachedInstrumentState.TagDiscovered)) ||
                (!message.result && (_attachedInstrumentState < AttachedInstrumentState.TagDiscovered)))
            {
                return true;
            }


            // A found tag counts only if its type is ISO15693. Example: in TagRequesting, a found
            // tag of another type gives None, so the client gets result false; the next tick sets
            // TagRequesting again and the same response repeats that path.
            ChangeAttachedInstrumentStateTo((message.result && (message.tag_type.Equals((int)TAG_TYPE.TAG_TYPE_ISO15693)))
                                                ? AttachedInstrumentState.TagDiscovered
                                                : AttachedInstrumentState.None);


            if (_attachedInstrumentState == AttachedInstrumentState.None)
            {
                _logger.Info("Tag not longer placed on tag writer.");
                _tagWriter.SendToDevice(new TWN4Beep() { beep = TWN4Beep.Beep.E_11_1000msec_3200Hz });

                var response = new M1DiscoverTagResponse()
                {                    
                    result = false,
                };
                OnSendMessageFromDevice(null, response);
            }
            else
            {
                _logger.Info("Discovered TAG on tag writer");
                _tagWriter.SendToDevice(new TWN4Beep() { beep = TWN4Beep.Beep.A_11_200msec_700Hz });

                var response = new M1DiscoverTagResponse()
                {                    
                    result = true,
                    search_tag_response = message
                };
                OnSendMessageFromDevice(null, response);                
            }

            // TagWriter has already cancelled the reply timeout before Process runs, so this call
            // mainly resets the device queue.
            _tagWriter.DoTimerTimeout(null);
            return true;
        }

        /// <summary>
        /// The delegate is copied so that an unsubscribe on another thread between the null check
        /// and the call cannot lead to a null invocation.
        /// </summary>
        private void OnSendMessageFromDevice(IMessageArgs args, object message)
        {
            var handler = SendMessageFromDevice;
            if (handler != null)
            {
                handler(args, message);
            }
        }

        /// <summary>
        /// Runs on a thread-pool timer thread. TagDiscovered is kept, so a tag that is still
        /// present raises no new event; any other state becomes TagRequesting, and a search request
        /// is sent either way.
        /// </summary>
        private void DoDiscoveryTimerCallback(object state)
        {
            var tagWriter = _tagWriter;
            if ((tagWriter != null) && (tagWriter.Device != null))
            {
                ChangeAttachedInstrumentStateTo((_attachedInstrumentState.Equals(AttachedInstrumentState.TagDiscovered))
                                                    ? AttachedInstrumentState.TagDiscovered
                                                    : AttachedInstrumentState.TagRequesting);

                tagWriter.SendToDevice(new TWN4SearchTagRequest());
            }
        }
    }
}

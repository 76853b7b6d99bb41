/*
 * Drives discovery of an SLS instrument on a tag writer through a state machine ticked every 1200
 * ms. A tick searches for a tag, asks the instrument for its info once a tag is found, and returns
 * to searching if no info arrives within DISCOVER_INSTRUMENT_TIMEOUT_IN_MSEC. While the instrument
 * is known, a tick keeps searching and requests a clock read when the last request is older than
 * ALIVE_INSTRUMENT_TIMEOUT_IN_MSEC. Process turns device replies into state changes, beeps and
 * SLSDiscoverInstrumentResponse events, and TagWriter forwards those events, along with any reply
 * Process does not consume, to the client.
 */
using System;
using Elronex.Device.SLS.TagWriter.Messages;
using Elronex.AlphaService.Messages;
using Elronex.Library;
using Elronex.ServiceBus;
using Elronex.Library.Extensions;

namespace Elronex.AlphaService.Addin.SLS
{
    public class TagWriterHandlerSLS : ITagWriterHandler, IDisposable
    {
        /// <summary>
        /// Order is significant because states are compared with &lt; TagDiscovered. None and
        /// TagRequesting reset the device queue on entry; the later three do not.
        /// </summary>
        internal enum AttachedInstrumentState
        {
            None,
            TagRequesting,
            TagDiscovered,
            InstrumentRequesting,
            SingleLineScoutDiscovered,
        }


        /// <summary>
        /// Time allowed for an SLSInfoResponse after an SLSInfoRequest before discovery starts
        /// over.
        /// </summary>
        private const int DISCOVER_INSTRUMENT_TIMEOUT_IN_MSEC = 2 * 1000;
        /// <summary>
        /// Spacing between clock read requests while the instrument is known.
        /// </summary>
        private const int ALIVE_INSTRUMENT_TIMEOUT_IN_MSEC = 10 * 1000;
        private const int DISCOVERY_INTERVAL_IN_MSEC = 1200;

        private readonly NLog.Logger _logger;
        private ITagWriter _tagWriter;
        private System.Threading.Timer _instrumentDiscoveryTimer;
        private AttachedInstrumentState _attachedInstrumentState;
        private DateTime _requestedInstrumentInfoAt;
        private DateTime _requestedInstrumentRtc;
        /// <summary>
        /// Last search response that changed the state; it is paired with the instrument info in
        /// the discovery response.
        /// </summary>
        private TWN4SearchTagResponse _searchTagResponse = null;
        private bool _isCommunicatingWithEndPoint = false;
        private Action _timeoutCallback;
        /// <summary>
        /// Serializes timer ticks against Dispose.
        /// </summary>
        private readonly object _discoveryLock = new object();

        public event SendMessageFromDeviceEventHandler SendMessageFromDevice;

        public TagWriterHandlerSLS()
        {
            _logger = NLogManager.GetLogger(GetType(), "SLSTagWriter");
        }

        ~TagWriterHandlerSLS()
        {
            Dispose();
            _logger.Debug("Finishing");
        }

        /// <summary>
        /// Runs under the lock, so a tick in progress finishes before the writer is cleared, and
        /// every later tick returns early.
        /// </summary>
        public void Dispose()
        {
            _logger.Debug("Disposing");

            lock (_discoveryLock)
            {
                _tagWriter = null;
                _instrumentDiscoveryTimer.SafeDispose();
            }
        }

        /// <summary>
        /// Works like the M1 handler but replies with ConnectToSLSTagWriterResponse;
        /// SubscribeServiceBus must have run first.
        /// </summary>
        public void Connect(string senderEndpoint)
        {
            _tagWriter.ServiceBus.Send(new MessageQueueItem() { ReceiverEndpoint = senderEndpoint, SenderEndpoint = _tagWriter.ServiceBus.Endpoint, Message = new ConnectToSLSTagWriterResponse() { serial_id = _tagWriter.Id.ToString(), details = _tagWriter.VersionString, state = ConnectToDeviceState.DeviceConnectMessageAccepted } });

            if (_instrumentDiscoveryTimer == null)
            {
                _instrumentDiscoveryTimer = new System.Threading.Timer(DoDiscoveryTimerCallback, null, 0, DISCOVERY_INTERVAL_IN_MSEC);
            }

        }


        public void SubscribeServiceBus(ITagWriter tagWriter)
        {
            _tagWriter = tagWriter;
        }

        private void ChangeAttachedInstrumentStateTo(AttachedInstrumentState state)
        {
            _attachedInstrumentState = state;
            if ((_attachedInstrumentState < AttachedInstrumentState.TagDiscovered) && (_tagWriter.Device != null))
            {
                _tagWriter.Device.ResetMessageQueue();
            }
        }

        public bool Process(IMessageArgs args, object message)
        {
            // Tries each reply type in turn, and a true result keeps TagWriter from forwarding the
            // message. Other types, including this handler's own SLSDiscoverInstrumentResponse,
            // return false and go to the client.
            return Process(message as TWN4SearchTagResponse) || Process(message as SLSInfoResponse) || Process(message as SLSRTCReadResponse);
        }

        private bool Process(TWN4SearchTagResponse message)
        {
            if (message == null)
            {
                return false;
            }

            // Unlike the M1 handler, an unchanged search response returns false, so TagWriter
            // forwards it to the client. That includes every found-tag response once the state is
            // TagDiscovered or later.
            if ((message.result && (_attachedInstrumentState >= AttachedInstrumentState.TagDiscovered)) ||
                (!message.result && (_attachedInstrumentState < AttachedInstrumentState.TagDiscovered)))
            {
                return false;
            }


            // No tag type check here. Example: no tag while SingleLineScoutDiscovered gives None,
            // which resets the queue, beeps long and reports result false. A found tag while
            // TagRequesting gives TagDiscovered, and the next tick asks for instrument info.
            ChangeAttachedInstrumentStateTo(message.result ? AttachedInstrumentState.TagDiscovered : AttachedInstrumentState.None);


            if (_attachedInstrumentState == AttachedInstrumentState.None)
            {
                _logger.Info("Instrument not longer placed on tag writer.");
                _tagWriter.SendToDevice(new TWN4Beep() { beep = TWN4Beep.Beep.E_11_1000msec_3200Hz });

                var response = new SLSDiscoverInstrumentResponse()
                {
                    result = false,
                };
                OnSendMessageFromDevice(null, response);
            }
            else
            {
                _logger.Info("Discovered TAG on tag writer - trying to identify instrument.");
            }

            // Stored for the SLSInfoResponse that follows.
            _searchTagResponse = message;
            // The reply timeout was already cancelled by TagWriter, so this mainly resets the
            // device queue.
            _tagWriter.DoTimerTimeout(null);
            return true;
        }

        private bool Process(SLSInfoResponse message)
        {
            // Info replies outside InstrumentRequesting are not consumed and reach the client
            // unchanged.
            if ((message == null) || (_attachedInstrumentState != AttachedInstrumentState.InstrumentRequesting))
            {
                return false;
            }

            // The product id must read exactly SLS after trimming, so " SLS " passes and "sls"
            // does not. A wrong id is consumed while the state stays InstrumentRequesting, so the
            // timeout check on a later tick restarts the tag search.
            if (string.IsNullOrEmpty(message.product_id) || !message.product_id.Trim().Equals("SLS"))
            {
                _logger.Info("Discovered invalid instrument [product_id: {0}].", message.product_id);
                return true;
            }

            _logger.Info("Discovered instrument [product_id: {0} / serial: {1}].", message.product_id, message.serial_number.ToHex());
            ChangeAttachedInstrumentStateTo(AttachedInstrumentState.SingleLineScoutDiscovered);

            _tagWriter.SendToDevice(new TWN4Beep() { beep = TWN4Beep.Beep.A_11_200msec_700Hz });

            // result is true here, because InstrumentRequesting is reached only from
            // TagDiscovered, and TagDiscovered only from a found-tag response stored at the same
            // time.
            var response = new SLSDiscoverInstrumentResponse()
            {
                search_tag_response = _searchTagResponse,
                sls_info = message,
                result = _searchTagResponse.result
            };
            OnSendMessageFromDevice(null, response);

            return true;
        }

        /// <summary>
        /// Clock replies change no state; they are consumed only so that they do not reach the
        /// client.
        /// </summary>
        private bool Process(SLSRTCReadResponse message)
        {
            return message != null;
        }

        private void OnSendMessageFromDevice(IMessageArgs args, object message)
        {
            var handler = SendMessageFromDevice;
            if (handler != null)
            {
                handler(args, message);
            }
        }

        /// <summary>
        /// Holds _discoveryLock for the whole step and returns early when no writer is attached.
        /// </summary>
        private void DoDiscoveryTimerCallback(object state)
        {
            lock (_discoveryLock)
            {
                if (_isCommunicatingWithEndPoint || (_tagWriter == null))
                {
                    return;
                }

                if (_tagWriter.Device != null)
                {
                    switch (_attachedInstrumentState)
                    {
                        case AttachedInstrumentState.None:
                        case AttachedInstrumentState.TagRequesting:
                            ChangeAttachedInstrumentStateTo(AttachedInstrumentState.TagRequesting);

                            // The tag can be just placed on the tag writer.
                            // Try to discover TAG on tager writer
                            _tagWriter.SendToDevice(new TWN4SearchTagRequest());
                            break;
                        case AttachedInstrumentState.TagDiscovered:
                            // Moving to InstrumentRequesting before sending means later ticks only
                            // wait for the reply or the timeout and send no second info request.
                            ChangeAttachedInstrumentStateTo(AttachedInstrumentState.InstrumentRequesting);

                            // Tag discovered on the tag writer, Try to discover instrument (request informations about instrument)
                            // is connected to the Tag
                            _requestedInstrumentInfoAt = DateTime.Now;
                            _tagWriter.SendToDevice(new SLSInfoRequest());
                            break;
                        // A reply that is not in time sends the state back to TagRequesting, which
                        // resets the device queue; the next tick searches for a tag again.
                        case AttachedInstrumentState.InstrumentRequesting:
                            // After instrument request, we need to get an answer back in a reasonable time range.
                            if (_requestedInstrumentInfoAt.IsOlderThan(DISCOVER_INSTRUMENT_TIMEOUT_IN_MSEC))
                            {
                                ChangeAttachedInstrumentStateTo(AttachedInstrumentState.TagRequesting);
                            }

                            break;
                        // The search on every tick lets Process detect removal, while clock reads
                        // are spaced by ALIVE_INSTRUMENT_TIMEOUT_IN_MSEC.
                        case AttachedInstrumentState.SingleLineScoutDiscovered:
                            // The tag AND instrument are still on the tag writer
                            // Tag

                            _tagWriter.SendToDevice(new TWN4SearchTagRequest());

                            // Instrument
                            if (_requestedInstrumentRtc.IsOlderThan(ALIVE_INSTRUMENT_TIMEOUT_IN_MSEC))
                            {
                                SendInstrumentRealTimeClockRead();
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// The time is stamped before sending, so the next spacing check measures from this
        /// request.
        /// </summary>
        private void SendInstrumentRealTimeClockRead()
        {
            _requestedInstrumentRtc = DateTime.Now;
            _tagWriter.SendToDevice(new SLSRTCReadRequest());
        }
    }
}

/*
 * Bridges a G1 tag reader/writer device to one service-bus client endpoint. ConnectToEndpoint
 * records that endpoint, subscribes the handlers and replies with this writer's Guid. Read, write
 * and available-space requests from that endpoint each start a background task on the device and
 * arm a shared 10-second timeout. The reply is a result code mapped from the task outcome or its
 * exception type. A one-second timer runs box and tag discovery while an endpoint is set, and
 * device state changes are forwarded to it. Node-lost, node-disconnect and endpoint-dispose
 * messages unsubscribe and clear the endpoint.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading;
using Lib.TagManager;
using Lib.TagManager.Exceptions;
using Elronex.AlphaControl;
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.Messages;
using Elronex.AlphaService.Messages.Internal;
using Elronex.AlphaService.Networking.Peer;
using Elronex.Device.G1.TagWriter;
using Elronex.Device.G1.TagWriter.Messages;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.ServiceBus;
using ELRONEX;
using ELRONEX.BluetoothPairingTag;
using ELRONEX.PersonnelTag;
using ELRONEX.Scba.G1;
using NLog;
using Tag.Domain.Exceptions;
using Tag.Domain.Factories;
using Tag.Domain.TagMessages;
using Tag.MultiIsoInterface.Exceptions;

namespace Elronex.AlphaService.Addin.G1.TagWriter
{
    /// <summary>
    /// Holds at most one connected endpoint in ConnectedEndPoint; replies go to it, and most
    /// handlers ignore other senders.
    /// </summary>
    public class TagWriter : ITagWriter
    {
        private readonly Logger _logger;
        private IServiceBus _serviceBus;
        private IG1TagReaderWriter _device;
        /// <summary>
        /// One-shot timer for the request in flight, or null when none is pending.
        /// AsyncWaitForTimeout arms it and CancelWaitForTimeout disposes it.
        /// </summary>
        private Timer _timer;
        private Timer _availabilityTimer;
        /// <summary>
        /// Reply that DoTimerTimeout sends when _timer fires; CancelWaitForTimeout clears it
        /// together with _timer.
        /// </summary>
        private Action _timeoutCallback;
        private bool _disposed;

        public Guid Id { get; private set; }

        public bool IsAvailable => _device.BoxAvailable;

        /// <summary>
        /// Reports None whenever the device has no tag present, that is when TagAvailable is null.
        /// </summary>
        public G1TagType AvailableTagType => _device.TagAvailable?.TagType ?? G1TagType.None;

        public string ConnectedEndPoint { get; private set; }

        /// <summary>
        /// Production path that builds the real box, with its tag manager factory and parser.
        /// </summary>
        public TagWriter() : this(new TagReaderWriterBox(new G1TagManagerFactory(new G1TagParser())))
        {
        }

        /// <summary>
        /// Serves the given writer box (the tests hand in one over a reader stand-in).
        /// </summary>
        internal TagWriter(IG1TagReaderWriter device)
        {
            // The Guid is generated once per instance and is what ConnectToEndpoint sends back to
            // the client.
            Id = Guid.NewGuid();
            _logger = NLogManager.GetLogger(GetType(), "TagWriter_G1");
            var name = ServiceBusEndPointNameHelper.Concat(ServiceBusEndPointNames.G1TagWriter, "TagWriter_G1");
            // The bus endpoint name joins the G1 tag-writer endpoint name with "TagWriter_G1"; the
            // bus comes from the factory registered in the service locator.
            _serviceBus = ServiceLocator.Instance.Resolve<IServiceBusFactory>().Create(name);

            _device = device;
            // Every device state change is pushed to the connected endpoint through
            // DeviceOnDeviceStateChanged.
            _device.DeviceStateChanged += DeviceOnDeviceStateChanged;
            // Due time 0 and period 1000 ms: the first tick runs at once and then every second.
            // DoAvailabilityTimerTimeout skips discovery until an endpoint is set.
            _availabilityTimer = new Timer(DoAvailabilityTimerTimeout, null, 0, 1000);
        }

        /// <summary>
        /// Finalizer path: Dispose(false) only sets _disposed and leaves the timers, device and bus
        /// untouched.
        /// </summary>
        ~TagWriter()
        {
            Dispose(false);
            _logger.Debug("Finishing");
        }

        public void Dispose()
        {
            _logger.Debug("Disposing");
            Dispose(true);
        }

        /// <summary>
        /// Managed cleanup runs only on the explicit Dispose path, and only on the first call.
        /// _disposed is set in both paths, so any later call does nothing.
        /// </summary>
        private void Dispose(bool dispose)
        {
            if (!_disposed)
            {
                if (dispose)
                {
                    if (_timer != null)
                    {
                      CancelWaitForTimeout();
                    }

                    // The availability timer, whose callback uses _device, is disposed before the
                    // device.
                    TypeExtensions.SafeDispose(ref _availabilityTimer);
                    TypeExtensions.SafeDispose(ref _device);
                    if(_serviceBus != null)
                    {
                      // The disconnect notice needs the bus, so it is sent before the bus is
                      // disposed and nulled.
                      SendNodeDisconnect();
                      _serviceBus.Dispose();
                      _serviceBus = null;
                    }
                }
            }

            _disposed = true;
        }

        /// <summary>
        /// Replaces any earlier endpoint. The subscriptions are keyed on ConnectedEndPoint, so it
        /// must be assigned before SubscribeServiceBus runs. The reply always reports Success.
        /// </summary>
        public void ConnectToEndpoint(string senderEndpoint)
        {
            // Establish the connected endpoint
            ConnectedEndPoint = senderEndpoint;
            _logger.Info("Connected to endpoint: {0}", ConnectedEndPoint);

            // Subscribe to handle events from the service bus
            SubscribeServiceBus();

            // Always start the service bus to receive all
            _serviceBus.IsActive = true;

            // Respond with the ID of this TagWriter
            _serviceBus.Send(
                new MessageQueueItem
                {
                    ReceiverEndpoint = senderEndpoint,
                    SenderEndpoint = _serviceBus.Endpoint,
                    Message =
                        new ConnectToG1TagWriterResponse
                        {
                            guid = Id.ToByteArray(),
                            state = ConnectToDeviceState.Success
                        }
                });
        }

        /// <summary>
        /// Needs ConnectedEndPoint to be set; its only caller is SubscribeServiceBus, which runs
        /// after ConnectToEndpoint assigns it.
        /// </summary>
        private string GetLocalPeerNodeName()
        {
            // Pop off the owning peers name from our endpoint to use as a key for all messages we reply
            // directly to as well as our endpoint for messages comming our way
            return new PeerNaming().SplitNames(ConnectedEndPoint).First();
        }

        /// <summary>
        /// Tells the connected client that this node is leaving, using this bus endpoint as
        /// node_id. Does nothing without a bus or an endpoint. Exceptions are swallowed so that
        /// disposal and state handling carry on.
        /// </summary>
        private void SendNodeDisconnect()
        {
            try
            {
                if(_serviceBus != null && ConnectedEndPoint != null)
                {
                    _serviceBus.Send(
                        new MessageQueueItem
                        {
                            ReceiverEndpoint = ConnectedEndPoint,
                            SenderEndpoint = _serviceBus.Endpoint,
                            Message =
                              new NetworkingNodeDisconnect
                              {
                                node_id = _serviceBus.Endpoint
                              }
                        });
                }
            }
            catch
            {

            }
        }
        
        /// <summary>
        /// Endpoint-dispose messages are keyed on the local peer node name. Node-lost and
        /// node-disconnect messages have no key and are filtered inside their handlers. The four
        /// request types are keyed on ConnectedEndPoint.
        /// </summary>
        private void SubscribeServiceBus()
        {
          _serviceBus
              .Subscribe<MessageServiceBusEndpointDispose>(
                  GetLocalPeerNodeName(),
                  ProcessPrivateMessageServiceBusEndpointDispose)
              .Subscribe<MessageNetworkingNodeLost>(
                    ProcessPrivateMessageNetworkingNodeLost)
              .Subscribe<NetworkingNodeDisconnect>(
                    ProcessPrivateNetworkingNodeDisconnect)
              .Subscribe<G1TagDataRequest>(
                  ConnectedEndPoint,
                  ProcessDataRequest)
              .Subscribe<G1TagContents>(
                  ConnectedEndPoint,
                  ProcessDataWrite)
              .Subscribe<G1TagWriterStateRequest>(
                  ConnectedEndPoint,
                  ProcessStateRequest)
              .Subscribe<G1TagAvailableSpaceRequest>(
                  ConnectedEndPoint,
                  ProcessGetSpace);
        }
        
        /// <summary>
        /// Matches when PeerNaming finds the lost node id within ConnectedEndPoint, so losing the
        /// client's peer node drops the connection.
        /// </summary>
        private void ProcessPrivateMessageNetworkingNodeLost(IMessageArgs args, MessageNetworkingNodeLost message)
        {
          if (!new PeerNaming().Contains(ConnectedEndPoint, message.Id))
          {
            return;
          }

          _logger.Info("Disconnecting from endpoint: {0}", ConnectedEndPoint);

          _serviceBus?.UnSubscribe();
          // With the endpoint cleared, DoAvailabilityTimerTimeout stops running discovery.
          ConnectedEndPoint = null;
        }
        
        /// <summary>
        /// Acts only on a disconnect sent from the connected endpoint itself.
        /// </summary>
        private void ProcessPrivateNetworkingNodeDisconnect(IMessageArgs args, NetworkingNodeDisconnect message)
        {
          if (!args.Sender.Equals(ConnectedEndPoint))
          {
            return;
          }

          _logger.Info("Disconnecting from endpoint: {0}", ConnectedEndPoint);

          _serviceBus?.UnSubscribe();
          ConnectedEndPoint = null;
        }
        
        /// <summary>
        /// Acts only when the disposed endpoint name equals ConnectedEndPoint exactly.
        /// </summary>
        private void ProcessPrivateMessageServiceBusEndpointDispose(IMessageArgs args, MessageServiceBusEndpointDispose message)
        {
          if (message.EndpointName != ConnectedEndPoint)
          {
            return;
          }

          _logger.Info("Disconnecting from endpoint: {0}", ConnectedEndPoint);

          _serviceBus?.UnSubscribe();
          ConnectedEndPoint = null;
        }

        /// <summary>
        /// Completed is hooked and the timeout armed before Execute. A fast completion then still
        /// finds the timer to cancel, and no TimedOut reply follows a real result.
        /// </summary>
        private void ProcessDataRequest(IMessageArgs args, G1TagDataRequest message)
        {
            if (!args.Sender.Equals(ConnectedEndPoint))
            {
                return;
            }

            _logger.Info("G1 Tag Writer Data Request from endpoint: {0}", ConnectedEndPoint);

            if (_serviceBus != null)
            {
                var readTask = _device.ReadTag();
                readTask.Completed += ProcessReadComplete;

                // Start a timer when the read times out
                AsyncWaitForTimeout(() => ProcessReadComplete(args, new CompletedEventArgs(false, new TimeoutException("Timed out waiting for response from tag writer"))));

                // Execute the background task to initiate the read
                readTask.Execute();
            }
        }


        /// <summary>
        /// Only the first record decides the tag type. With records [Personnel, ScbaData] the
        /// result is Personnel; with no records it is Unknown. Both log-file message types map to
        /// LogFile.
        /// </summary>
        private G1TagContents.TagType ConvertTypes(ITagContent fromRfidRead)
        {
            if (fromRfidRead.Count <= 0)
            {
                return G1TagContents.TagType.Unknown;
            }

            switch (fromRfidRead[0].MessageType)
            {
                case MessageType.Personnel:
                    return G1TagContents.TagType.Personnel;
                case MessageType.SystemConfiguration:
                    return G1TagContents.TagType.SystemConfiguration;
                case MessageType.TagAssignment:
                    return G1TagContents.TagType.ResourceAssignment;
                case MessageType.OldMultiRecordLogFile:
                case MessageType.MultiRecordLogFile:
                    return G1TagContents.TagType.LogFile;
                case MessageType.PairingTag:
                    return G1TagContents.TagType.BluetoothPairing;
                case MessageType.AssetTagInfo:
                    return G1TagContents.TagType.ASSET_TAG;
                default:
                    return G1TagContents.TagType.Unknown;
            }
        }

        /// <summary>
        /// One-to-one mapping into the message enum; G1GasMonitor becomes GasMonitorTelemetry,
        /// AssetTagInfo becomes ASSET_MSG, and any other value becomes Unknown.
        /// </summary>
        private G1TagRecord.MessageType ConvertMessageType(MessageType fromRfidRead)
        {
            switch (fromRfidRead)
            {
                case MessageType.None:
                    return G1TagRecord.MessageType.None;
                case MessageType.Empty:
                    return G1TagRecord.MessageType.Empty;
                case MessageType.ScbaTelemetry:
                    return G1TagRecord.MessageType.ScbaTelemetry;
                case MessageType.ScbaData:
                    return G1TagRecord.MessageType.ScbaData;
                case MessageType.G1GasMonitor:
                    return G1TagRecord.MessageType.GasMonitorTelemetry;
                case MessageType.G1PersonalAlertData:
                    return G1TagRecord.MessageType.PersonalAlertData;
                case MessageType.MFTrackData:
                    return G1TagRecord.MessageType.MFTrackData;
                case MessageType.Personnel:
                    return G1TagRecord.MessageType.Personnel;
                case MessageType.SystemConfiguration:
                    return G1TagRecord.MessageType.SystemConfiguration;
                case MessageType.ScbaAlarm:
                    return G1TagRecord.MessageType.ScbaAlarm;
                case MessageType.OldMultiRecordLogFile:
                    return G1TagRecord.MessageType.OldMultiRecordLogFile;
                case MessageType.TagAssignment:
                    return G1TagRecord.MessageType.TagAssignment;
                case MessageType.PairingTag:
                    return G1TagRecord.MessageType.PairingTag;
                case MessageType.MultiRecordLogFile:
                    return G1TagRecord.MessageType.MultiRecordLogFile;
                case MessageType.AssetTagInfo:
                    return G1TagRecord.MessageType.ASSET_MSG;
                default:
                    return G1TagRecord.MessageType.Unknown;
            }
        }

        /// <summary>
        /// Cancels the pending timeout first, whether it was reached by task completion or by the
        /// timer. Success needs both a succeeded result and a sender that is an IReadTagTask.
        /// Otherwise the exception type picks the code, and any unlisted error, such as
        /// DataException, gives Failure.
        /// </summary>
        private void ProcessReadComplete(object sender, CompletedEventArgs args)
        {
            CancelWaitForTimeout();

            var task = sender as IReadTagTask;
            var response = new G1TagDataResponse();
            if (args.Succeeded && task != null)
            {
                response.results = G1TagDataResponse.Results.Success;
                // The tag type comes from the first record, but every record is copied with its
                // message type converted and its raw bytes.
                response.tagContents = new G1TagContents {tagType = ConvertTypes(task.TagContent)};
                foreach (var m in task.TagContent)
                {
                    _logger.Info($"ProcessReadComplete add record {m.MessageType}");
                    response.tagContents.records.Add(new G1TagRecord
                    {
                        messageType = ConvertMessageType(m.MessageType),
                        serializedMessage = m.Bytes.ToArray()
                    });
                }
            }
            else if (args.Error is TimeoutException)
            {
                response.results = G1TagDataResponse.Results.TimedOut;
            }
            else if (args.Error is TagNotAvailableException || args.Error is ArgumentException || args.Error is TransponderException)
            {
                response.results = G1TagDataResponse.Results.TagFailure;
            }
            else if (args.Error is CommunicationException || args.Error is TagManagerException)
            {
                response.results = G1TagDataResponse.Results.CommunitationFailure;
            }
            else if (args.Error is TagContentsException)
            {
                response.results = G1TagDataResponse.Results.DataFormatFailure;
            }
            else
            {
                response.results = G1TagDataResponse.Results.Failure;
            }

            var message = new MessageQueueItem
            {
                Message = response,
                ReceiverEndpoint = ConnectedEndPoint
            };

            // A null ConnectedEndPoint, after a disconnect, is logged as "<broadcast>".
            _logger.Trace("Message sent to {0}: {1}", message.ReceiverEndpoint ?? "<broadcast>", message.Message);
            _serviceBus.Send(message);
        }

        /// <summary>
        /// List.Find takes the first record of the needed type. The result is null when that record
        /// is missing or the tag type has no branch here (LogFile, ASSET_TAG, Unknown).
        /// BluetoothPairing needs a PairingTag record: with a Personnel record as well, both are
        /// written together; without one, only the pairing tag is written. None erases the tag and
        /// ignores the records.
        /// </summary>
        private IBackgroundTask ConvertAndGenerateWriteTask(G1TagContents message)
        {
            _logger.Info($"ConvertAndGenerateWriteTask message:{message.tagType} with {message.records.Count} records");

            // Convert the message to the modules equivalent
            if (message.tagType == G1TagContents.TagType.Personnel)
            {
                var rec = message.records.Find(t => t.messageType == G1TagRecord.MessageType.Personnel);
                return rec == null
                    ? null
                    : _device.WriteTag(Personnel.ParsePersonnel(rec.serializedMessage));
            }

            if (message.tagType == G1TagContents.TagType.ResourceAssignment)
            {
                var rec = message.records.Find(t => t.messageType == G1TagRecord.MessageType.TagAssignment);
                return rec == null
                    ? null
                    : _device.WriteTag(ResourceAssignment.ParseResourceAssignment(rec.serializedMessage));
            }
            
            if (message.tagType == G1TagContents.TagType.SystemConfiguration)
            {
                var rec = message.records.Find(t => t.messageType == G1TagRecord.MessageType.SystemConfiguration);
                return rec == null
                    ? null
                    : _device.WriteTag(SystemConfiguration.ParseSystemConfiguration(rec.serializedMessage));
            }
            
            if (message.tagType == G1TagContents.TagType.BluetoothPairing)
            {
              var pairingRec = message.records.Find(t => t.messageType == G1TagRecord.MessageType.PairingTag);
              var personnelRec = message.records.Find(t => t.messageType == G1TagRecord.MessageType.Personnel);

              if (pairingRec == null)
              {
                return null;
              }

              if (personnelRec == null)
              {
                return _device.WriteTag(PairingTag.ParsePairingTag(pairingRec.serializedMessage));
              }
              else
              {
                _logger.Info($"ConvertAndGenerateWriteTask: need to write both {pairingRec} and {personnelRec}");
                return _device.WriteTag(PairingTag.ParsePairingTag(pairingRec.serializedMessage), Personnel.ParsePersonnel(personnelRec.serializedMessage));
              }
            }

            if (message.tagType == G1TagContents.TagType.None)
            {
                return _device.EraseTag();
            }
            
            return null;
        }

        /// <summary>
        /// Same order as ProcessDataRequest: hook Completed, arm the timeout, then Execute.
        /// </summary>
        private void ProcessDataWrite(IMessageArgs args, G1TagContents message)
        {
            if (!args.Sender.Equals(ConnectedEndPoint))
            {
                return;
            }

            _logger.Info("G1 Tag Writer Data Request from endpoint: {0}", ConnectedEndPoint);
            _logger.Info($"G1 Tag Writer Data Request message: {message} of {message.tagType} with {message.records.Count} records");

            if (_serviceBus != null)
            {
                var writeTask = ConvertAndGenerateWriteTask(message);

                // If we did not get back a write task we have no data so return error
                if (writeTask == null)
                {
                    // A null task is reported at once; the DataException maps to DataFormatFailure
                    // in ProcessWriteComplete.
                    ProcessWriteComplete(null, new CompletedEventArgs(false, new DataException("Could not convert data")));
                    return;
                }

                writeTask.Completed += ProcessWriteComplete;

                // Start a timer when the write times out
                AsyncWaitForTimeout(() => ProcessWriteComplete(args, new CompletedEventArgs(false, new TimeoutException("Timed out waiting for response from tag writer"))));

                // Execute the background task to initiate the write
                writeTask.Execute();
            }
        }

        /// <summary>
        /// Unlike the read path, success needs no task, since the write reply carries no data.
        /// DataException and TagContentsException are both reported as DataFormatFailure.
        /// </summary>
        private void ProcessWriteComplete(object sender, CompletedEventArgs args)
        {
            CancelWaitForTimeout();

            var response = new G1TagDataResponse();
            if (args.Succeeded)
            {
                response.results = G1TagDataResponse.Results.TagWritten;
            }
            else if (args.Error is DataException || args.Error is TagContentsException)
            {
                response.results = G1TagDataResponse.Results.DataFormatFailure;
            }
            else if (args.Error is TimeoutException)
            {
                response.results = G1TagDataResponse.Results.TimedOut;
            }
            else if (args.Error is TagNotAvailableException || args.Error is ArgumentException || args.Error is TransponderException)
            {
                response.results = G1TagDataResponse.Results.TagFailure;
            }
            else if (args.Error is CommunicationException || args.Error is TagManagerException)
            {
                response.results = G1TagDataResponse.Results.CommunitationFailure;
            }
            else
            {
                response.results = G1TagDataResponse.Results.Failure;
            }

            var message = new MessageQueueItem
            {
                Message = response,
                ReceiverEndpoint = ConnectedEndPoint
            };

            _logger.Trace("Message sent to {0}: {1}", message.ReceiverEndpoint ?? "<broadcast>", message.Message);
            _serviceBus.Send(message);
        }

        /// <summary>
        /// The state message goes to ConnectedEndPoint even when it is null. On Disconnected, this
        /// node's disconnect is also announced to the client.
        /// </summary>
        private void DeviceOnDeviceStateChanged(G1TagWriterStateChanged.DeviceState deviceState)
        {
            var stateMessage = new G1TagWriterStateChanged {state = deviceState};

            var message = new MessageQueueItem
            {
                Message = stateMessage,
                ReceiverEndpoint = ConnectedEndPoint
            };

            _logger.Trace("Message sent to {0}: {1}", message.ReceiverEndpoint ?? "<broadcast>", message.Message);
            _serviceBus.Send(message);

            if (deviceState == G1TagWriterStateChanged.DeviceState.Disconnected)
            {
              SendNodeDisconnect();
            }
        }

        /// <summary>
        /// No sender check here: any state request gets the current device state, sent to
        /// ConnectedEndPoint.
        /// </summary>
        private void ProcessStateRequest(IMessageArgs args, G1TagWriterStateRequest request)
        {
            var stateMessage = new G1TagWriterStateResponse
            {
                state = _device.GetDeviceState()
            };

            var message = new MessageQueueItem
            {
                Message = stateMessage,
                ReceiverEndpoint = ConnectedEndPoint
            };

            _logger.Trace("Message sent to {0}: {1}", message.ReceiverEndpoint ?? "<broadcast>", message.Message);
            _serviceBus.Send(message);
        }

        /// <summary>
        /// Runs discovery on demand, even with no endpoint connected, and swallows any exception.
        /// </summary>
        public void ForceRefresh()
        {
            try
            {
                _device?.PerformBoxAndTagDiscovery();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same request pattern as reads and writes. A null task is routed into
        /// ProcessAvailableSpace, which has no DataException case, so the reply is Failure.
        /// </summary>
        public void ProcessGetSpace(IMessageArgs args, G1TagAvailableSpaceRequest message)
        {
            if (!args.Sender.Equals(ConnectedEndPoint))
            {
                return;
            }

            _logger.Info("G1 Tag Writer Available Space Request from endpoint: {0}", ConnectedEndPoint);

            if (_serviceBus != null)
            {
                var spaceTask = _device.FindAvailableSpace();
                // If we did not get back a space task return error
                if (spaceTask == null)
                {
                    ProcessAvailableSpace(null, new CompletedEventArgs(false, new DataException("Could not convert data")));
                    return;
                }

                spaceTask.Completed += ProcessAvailableSpace;

                // Start a timer when the space request times out
                AsyncWaitForTimeout(() => ProcessAvailableSpace(args, new CompletedEventArgs(false, new TimeoutException("Timed out waiting for response from tag writer"))));

                // Execute the background task to initiate the space request
                spaceTask.Execute();
            }
        }

        /// <summary>
        /// Success needs an IAvailableSpaceBackgroundTask sender so that AvailableSpace can be
        /// read. The exception mapping matches the read path.
        /// </summary>
        private void ProcessAvailableSpace(object sender, CompletedEventArgs args)
        {
            CancelWaitForTimeout();

            var response = new G1TagAvailableSpaceResponse();
            var task = sender as IAvailableSpaceBackgroundTask;
            if (args.Succeeded && task != null)
            {
                response.results = G1TagDataResponse.Results.Success;
                response.availableSpace = task.AvailableSpace;
            }
            else if (args.Error is TimeoutException)
            {
                response.results = G1TagDataResponse.Results.TimedOut;
            }
            else if (args.Error is TagNotAvailableException || args.Error is ArgumentException || args.Error is TransponderException)
            {
                response.results = G1TagDataResponse.Results.TagFailure;
            }
            else if (args.Error is CommunicationException || args.Error is TagManagerException)
            {
                response.results = G1TagDataResponse.Results.CommunitationFailure;
            }
            else if (args.Error is TagContentsException)
            {
                response.results = G1TagDataResponse.Results.DataFormatFailure;
            }
            else
            {
                response.results = G1TagDataResponse.Results.Failure;
            }

            var message = new MessageQueueItem
            {
                Message = response,
                ReceiverEndpoint = ConnectedEndPoint
            };

            _logger.Trace("Message sent to {0}: {1}", message.ReceiverEndpoint ?? "<broadcast>", message.Message);
            _serviceBus.Send(message);
        }

        /// <summary>
        /// Runs every second on a thread-pool thread. Discovery happens only while an endpoint is
        /// set, and exceptions are swallowed so later ticks still run.
        /// </summary>
        private void DoAvailabilityTimerTimeout(object state)
        {
            try
            {
                if(_device != null && !string.IsNullOrEmpty(ConnectedEndPoint))
                {
                    _device.PerformBoxAndTagDiscovery();
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// The callback is copied before CancelWaitForTimeout nulls it. The callback then calls a
        /// Process*Complete method, which cancels again, but by then both fields are already null.
        /// </summary>
        private void DoTimerTimeout(object state)
        {
            var callback = _timeoutCallback;
            _logger.Trace("Timeout occured");

            CancelWaitForTimeout();

            callback?.Invoke();
        }

        /// <summary>
        /// Only one timeout is tracked. Arming a new one cancels the previous one, so an earlier
        /// request still in flight gets no TimedOut reply from the timer.
        /// </summary>
        private void AsyncWaitForTimeout(Action timeoutCallback)
        {
            if (_timer != null)
            {
                CancelWaitForTimeout();
            }

            _timeoutCallback = timeoutCallback;
            // Fires once, 10000 ms after arming; Timeout.Infinite disables repeats.
            _timer = new Timer(DoTimerTimeout, null, 10000, Timeout.Infinite);
        }

        /// <summary>
        /// Can be called repeatedly; with no timer it only clears the callback.
        /// </summary>
        private void CancelWaitForTimeout()
        {
            if (_timer != null)
            {
                _timer.Dispose();
                _timer = null;
            }

            _timeoutCallback = null;
        }
    }
}

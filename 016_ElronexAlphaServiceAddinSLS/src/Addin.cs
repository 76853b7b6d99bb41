/*
 * Plugs the SLS tag writer into the service host and bridges one tag writer device to one remote
 * client over service buses. Addin registers the manager and the two factories, resolves the
 * manager on Start and disposes it on Stop or Dispose. Each TagWriter owns a device bus and its
 * own service bus endpoint. Client TWN4 messages go to the device under a 10-second reply timeout.
 * Device replies pass first through the attached ITagWriterHandler, which may consume them, and
 * the rest go to the connected endpoint; three kinds of disconnect message tear the connection
 * down the same way.
 */
using System;
using System.Linq;
using System.Threading;
using Elronex.AlphaControl;
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.Contracts.Attributes;
using Elronex.AlphaService.Contracts.Interfaces;
using Elronex.AlphaService.Messages;
using Elronex.AlphaService.Messages.Internal;
using Elronex.AlphaService.Networking.Peer;
using Elronex.Device.Contracts;
using Elronex.Device.TagWriter.Messages;
using Elronex.Device.SLS.TagWriter;
using Elronex.Device.SLS.TagWriter.Messages;
using Elronex.Library;
using Elronex.ServiceBus;
using ProtoBuf;
using Elronex.Library.Extensions;

namespace Elronex.AlphaService.Addin.SLS
{
    /// <summary>
    /// SetupLicensing and CanStartSls are not declared here and are inherited through
    /// LicenseReader.
    /// </summary>
    [AddinExport]
    public class Addin : LicenseReader, ICheckingAddin
    {
        /// <summary>
        /// Registers TagWriterManager as a type mapping and both factories as single instances.
        /// Start and every TagWriter constructor resolve these, so this must run first.
        /// </summary>
        public void Initialize()
        {
            ServiceLocator.Instance.Add<TagWriterManager, TagWriterManager>();
            ServiceLocator.Instance.Add<ITagWriterFactory>(new TagWriterFactory());
            ServiceLocator.Instance.Add<ITagWriterHandlerFactory>(new TagWriterHandlerFactory());
        }

        /// <summary>
        /// Resolves the manager only while none is held, so a repeated Start leaves the existing
        /// manager and IsStarted untouched.
        /// </summary>
        public void Start()
        {
            if (_manager == null)
            {
                _manager = ServiceLocator.Instance.Resolve<TagWriterManager>();
                IsStarted = true;
            }
            
        }

        private TagWriterManager _manager;

        /// <summary>
        /// Runs SetupLicensing before CanStartSls on every call, so the answer reflects the
        /// licensing just set up.
        /// </summary>
        public bool CheckForStart()
        {
            SetupLicensing();

            return CanStartSls();
        }

        /// <summary>
        /// Drops the manager so a later Start resolves it again; unlike Dispose, it also clears
        /// IsStarted.
        /// </summary>
        public void Stop()
        {
            NLogManager.GetLogger(GetType()).Warn("SLS Stop");

            if (_manager != null)
            {
                _manager.Dispose();
                _manager = null;
            }

            IsStarted = false;
        }

        public bool IsStarted { get; private set; }

        /// <summary>
        /// Same teardown as Stop, without the log line and without clearing IsStarted; the null
        /// check turns a second call into a no-op.
        /// </summary>
        public void Dispose()
        {
            if (_manager != null)
            {
                _manager.Dispose();
                _manager = null;
            }
        }

        public TagWriterActivate CheckAttribute { get; } = TagWriterActivate.SLS;
    }

    /// <summary>
    /// Serves at most one client endpoint at a time; ConnectedEndPoint is null while no client is
    /// connected.
    /// </summary>
    public class TagWriter : ITagWriter, IDisposable
    {
        private const int DISCOVERY_INTERVAL_IN_MSEC = 1200;

        private readonly NLog.Logger _logger;
        private IServiceBus _serviceBus;
        private ITagWriterDeviceServiceBus _device;
        private Timer _timer;
        private TWN4SearchTagResponse _searchTagResponse = null;
        private bool _isCommunicatingWithEndPoint = false;
        /// <summary>
        /// Run by DoTimerTimeout when a device reply is late; cleared whenever the wait is
        /// cancelled.
        /// </summary>
        private Action _timeoutCallback;
        /// <summary>
        /// Set per connection; it sees every device message before the client does and can consume
        /// it.
        /// </summary>
        private ITagWriterHandler _tagWriterHandler;
        public Guid Id { get; private set; }
 
        public IServiceBus ServiceBus
        {
            get { return _serviceBus; }
        }



        public ITagWriterDeviceServiceBus Device
        {
            get { return _device; }
        }


        public string PortName { get; private set; }


        public string VersionString { get; private set; }
       
        public string ConnectedEndPoint { get; private set; }


        /// <summary>
        /// Each instance gets a fresh Id, which the handlers report to the client as serial_id.
        /// </summary>
        public TagWriter(string portName, string versionString, IDevice device)
        {
            Id = Guid.NewGuid();
            _logger = NLogManager.GetLogger(GetType(), "SLSorM1TagWriter_" + portName);
            this.PortName = portName;
            this.VersionString = versionString;
            // The endpoint name joins SLSTagWriter with the port name, so each port gets its own
            // endpoint.
            var endpoint = ServiceBusEndPointNameHelper.Concat(ServiceBusEndPointNames.SLSTagWriter, portName);
            _serviceBus = ServiceLocator.Instance.Resolve<IServiceBusFactory>().Create(endpoint);
            // The cast requires the registered factory to return an ITagWriterDeviceServiceBus.
            // The statement after it subscribes ProcessMessagesRoutingFromDevice to IExtensible
            // messages from the device, before the LED commands go out.
            _device = (ITagWriterDeviceServiceBus) ServiceLocator.Instance.Resolve<ITagWriterFactory>().CreateDeviceServiceBus(portName, device);
            ((IServiceBus)_device.Subscribe<IExtensible>()).Subscribe<IExtensible>(ProcessMessagesRoutingFromDevice);
            SendToDevice(new SwitchLED{led = SwitchLED.Led.Led3, state = SwitchLED.LedState.LedOn});
            SendToDevice(new SwitchLED { led = SwitchLED.Led.Led2, state = SwitchLED.LedState.LedOff });
        }

        /// <summary>
        /// Dispose calls GC.SuppressFinalize, so after an explicit Dispose this finalizer does not
        /// run.
        /// </summary>
        ~TagWriter()
        {
            Dispose();
            _logger.Debug("Finishing");
        }

        /// <summary>
        /// Order: the pending reply timeout is stopped first, the Led2 command is sent while the
        /// device bus still exists, and the client is told this node is leaving before the service
        /// bus is disposed.
        /// </summary>
        public void Dispose()
        {
            _logger.Debug("Disposing");

            if (_timer != null)
            {
                CancelWaitForTimeout();
            }

            if (_device != null)
            {
                SendToDevice(new SwitchLED { led = SwitchLED.Led.Led2, state = SwitchLED.LedState.LedOn });
                _device.SafeDispose();
            }

            if (_serviceBus != null)
            {
                SendNodeDisconnect();
                _serviceBus.SafeDispose();
            }

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// ConnectedEndPoint is set before SubscribeServiceBus because the subscriptions filter on
        /// it and derive the local peer name from it. handler.SubscribeServiceBus hands this writer
        /// to the handler before handler.Connect, which replies through this writer's ServiceBus
        /// and starts the handler's discovery timer.
        /// </summary>
        public void ConnectToEndpoint(string senderEndpoint, ITagWriterHandler handler)
        {
            _tagWriterHandler = handler;

            ConnectedEndPoint = senderEndpoint;
            _logger.Info("Connected to endpoint: {0}", ConnectedEndPoint);

            // Messages the handler raises itself, such as discovery results, take the same route
            // as device replies.
            _tagWriterHandler.SendMessageFromDevice += ProcessMessagesRoutingFromDevice;

            SubscribeServiceBus();
            handler.SubscribeServiceBus(this);

            _device.IsActive = true;
            _serviceBus.IsActive = true;             

            handler.Connect(senderEndpoint);
        }

        public void SendToDevice(object message)
        {
            _device.Send(message);
        }

        /// <summary>
        /// Takes the first name that PeerNaming.SplitNames yields for ConnectedEndPoint; it is used
        /// as the filter for endpoint-dispose messages.
        /// </summary>
        private string GetLocalPeerNodeName()
        {
            return new PeerNaming().SplitNames(ConnectedEndPoint).First();
        }

        /// <summary>
        /// Sends nothing without a connected client. Any exception while sending is ignored, so
        /// Dispose continues.
        /// </summary>
        private void SendNodeDisconnect()
        {
            try
            {
                if (_serviceBus != null && ConnectedEndPoint != null)
                {
                    _serviceBus.Send( new MessageQueueItem()
                    {
                        ReceiverEndpoint = ConnectedEndPoint,
                        SenderEndpoint = _serviceBus.Endpoint,
                        Message = new NetworkingNodeDisconnect() {node_id = _serviceBus.Endpoint},
                    });
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Endpoint-dispose messages are filtered by the local peer name and TWN4 messages by the
        /// connected endpoint. Node-lost and node-disconnect messages arrive unfiltered and are
        /// checked inside their handlers.
        /// </summary>
        private void SubscribeServiceBus()
        {
            _serviceBus
                .Subscribe<MessageServiceBusEndpointDispose>(GetLocalPeerNodeName(), ProcessPrivateMessageServiceBusEndpointDispose)
                .Subscribe<MessageNetworkingNodeLost>(ProcessPrivateMessageNetworkingNodeLost)
                .Subscribe<NetworkingNodeDisconnect>(ProcessPrivateNetworkingNodeDisconnect)
                .Subscribe<ITWN4Message>(ConnectedEndPoint, ProcessPrivateMessageTWN4Message);
                
        }

        /// <summary>
        /// Acts only when PeerNaming finds the lost node id in ConnectedEndPoint. It then drops
        /// every bus subscription, deactivates the device bus and releases the handler, the same
        /// teardown the other two disconnect handlers perform.
        /// </summary>
        private void ProcessPrivateMessageNetworkingNodeLost(IMessageArgs args, MessageNetworkingNodeLost message)
        {
            if (!new PeerNaming().Contains(ConnectedEndPoint, message.Id))
            {
                return;
            }

            _logger.Info("Disconnecting from endpoint: {0}", ConnectedEndPoint);

            if (_serviceBus != null)
            {
                _serviceBus.UnSubscribe();
            }

            if (_device!= null)
            {
                _device.IsActive = false;
            }
            
            DisconnectEndpoint();
        }

        /// <summary>
        /// Acts only on a disconnect sent by the connected endpoint; once ConnectedEndPoint is
        /// null, no sender matches.
        /// </summary>
        private void ProcessPrivateNetworkingNodeDisconnect(IMessageArgs args, NetworkingNodeDisconnect message)
        {
            if (!args.Sender.Equals(this.ConnectedEndPoint))
            {
                return;
            }
            _logger.Info("Disconnecting from endpoint: {0}", ConnectedEndPoint);

            if (_serviceBus != null)
            {
                _serviceBus.UnSubscribe();
            }

            if (_device != null)
            {
                _device.IsActive = false;
            }

            DisconnectEndpoint();

        }

        private void ProcessPrivateMessageServiceBusEndpointDispose(IMessageArgs args, MessageServiceBusEndpointDispose message)
        {
            if (message.EndpointName != ConnectedEndPoint)
            {
                return;
            }

            _logger.Info("Disconnecting from endpoint: {0}", ConnectedEndPoint);

            if (_serviceBus != null)
            {
                _serviceBus.UnSubscribe();
            }

            if (_device != null)
            {
                _device.IsActive = false;
            }
            
            DisconnectEndpoint();
        }


        /// <summary>
        /// Forwards a client TWN4 command to the device under a 10-second reply timeout.
        /// </summary>
        private void ProcessPrivateMessageTWN4Message(IMessageArgs args, ITWN4Message message)
        {
            // Only messages addressed to this node (Receiver.Me) from the connected client reach the device;
            // others, or any after disposal, are dropped.
            if (_device == null || (args.IsFor != Receiver.Me) || args.Sender != ConnectedEndPoint)
            {
                return;
            }

            _logger.Trace("Message received from {0}: {1}", args.Sender, message);

            _isCommunicatingWithEndPoint = true;
            // The timeout is armed before the command is sent, so a fast device reply finds a
            // timer to cancel. If no reply arrives, a communications-error SLSStatusResponse takes
            // the normal device-reply path to the client.
            AsyncWaitForTimeout(() =>
            {
                ProcessMessagesRoutingFromDevice(args, new SLSStatusResponse() { error_code = SLSStatusResponse.ErrorCode.st_CommunicationsError });
            });
            SendToDevice(message);
        }

        /// <summary>
        /// Clears the connection, detaches and disposes the handler, then resets the device message
        /// queue.
        /// </summary>
        private void DisconnectEndpoint()
        {
            ConnectedEndPoint = null;

            if (_tagWriterHandler != null)
            {
                _tagWriterHandler.SendMessageFromDevice -= ProcessMessagesRoutingFromDevice;
            }

            _tagWriterHandler.SafeDispose();

            if (_device != null)
            {
                _device.ResetMessageQueue();
            }
        }

        /// <summary>
        /// Every device reply and every message the handler raises lands here. The pending timeout
        /// is cancelled first, so its callback cannot fire for a reply that did arrive. A true
        /// result from the handler's Process consumes the message; otherwise it is sent to
        /// ConnectedEndPoint, and a null receiver is logged as &lt;broadcast&gt;.
        /// </summary>
        private void ProcessMessagesRoutingFromDevice(IMessageArgs args, object message)
        {
            if (_serviceBus != null)
            {
                CancelWaitForTimeout();

                if (_tagWriterHandler != null && _tagWriterHandler.Process(args, message))
                {
                    return;
                }
                
                var item = new MessageQueueItem() {Message = message, ReceiverEndpoint = ConnectedEndPoint};

                _logger.Trace("Message sent to {0}: {1}", item.ReceiverEndpoint ?? "<broadcast>", item.Message);

                _serviceBus.Send(item);


                _isCommunicatingWithEndPoint = false;
            }
        }


        /// <summary>
        /// The callback is captured first because CancelWaitForTimeout clears _timeoutCallback.
        /// Handlers call this with null after a state change, when ProcessMessagesRoutingFromDevice
        /// has already cleared the callback, so there it only resets the queue and the flag.
        /// </summary>
        public void DoTimerTimeout(object state)
        {
            Action hadTimeoutCallback = _timeoutCallback;

            _logger.Trace("Timeout occured");

            if (_device != null)
            {
                _device.ResetMessageQueue();
            }
            
            CancelWaitForTimeout();

            if (hadTimeoutCallback != null)
            {
                hadTimeoutCallback();
            }

            _isCommunicatingWithEndPoint = false;
        }

        /// <summary>
        /// Keeps at most one pending wait. Any earlier timer is cancelled before a new one-shot
        /// timer is started: it fires DoTimerTimeout after 10 000 ms, and the period of -1 disables
        /// repeats.
        /// </summary>
        private void AsyncWaitForTimeout(Action timeoutCallback)
        {
            if (_timer != null)
            {
                CancelWaitForTimeout();
            }

            _timeoutCallback = timeoutCallback;
            _timer = new Timer(DoTimerTimeout, null, 10*1000, -1);
        }

        private void CancelWaitForTimeout()
        {
            _timer.SafeDispose();
            _timeoutCallback = null;
        }
    }

    /// <summary>
    /// Payload that Discovery sends on each device state change; it carries the port name, version
    /// string and device that the TagWriter constructor takes.
    /// </summary>
    public class TagWriterDiscoveryStateChanged
    {
        public DiscoveryState DeviceState { get; set; }
        public string PortName { get; set; }
        public IDevice Device { get; set; }
        public string VersionString { get; set; }
    }


}

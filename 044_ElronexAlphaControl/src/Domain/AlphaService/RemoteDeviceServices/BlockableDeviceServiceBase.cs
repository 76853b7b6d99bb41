/*
 * Base for services that talk to one remote device through a service bus created per device, with
 * one timer that times a single pending wait at a time. Public Connect stores the device, resets
 * the remote node, creates the bus from the factory under the subclass's ServiceBusName and then
 * defers to the subclass's Connect. Both Send overloads subscribe for replies from
 * RemoteDeviceNode, arm the timer and then send. A reply cancels the wait and unsubscribes, while
 * a timeout unsubscribes and reports nulls. Node-lost and node-disconnect messages for the remote
 * node switch State to Disconnected and raise Disconnected. Dispose stops the timer, announces
 * this node's departure and disposes the bus.
 */
namespace Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices
{
    using System;
    using Elronex.AlphaControl.Foundation;
    using Elronex.AlphaService.Contracts;
    using Elronex.AlphaService.Messages;
    using Elronex.AlphaService.Messages.Internal;
    using Elronex.AlphaService.Networking.Peer;
    using Elronex.Library.Extensions;
    using Elronex.ServiceBus;
    using Elronex.AlphaControl.Domain.Models;
    using static Caliburn.Micro.Execute;

    public abstract class BlockableDeviceServiceBase<TDevice>
        : IBlockableDeviceService<TDevice>
        where TDevice : BlockableDeviceModel
    {
        #region Public Enums

        public enum DeviceState
        {
            Idle,

            Working,

            Disconnected
        }

        #endregion

        #region Fields

        /// <summary>
        /// There is only one timer, so arming a new wait replaces whatever wait was pending.
        /// </summary>
        private readonly ITimer _timer;

        private bool _disposed;

        /// <summary>
        /// This is the callback for the current wait, or null when no wait is armed.
        /// </summary>
        private Action _timeoutCallback;

        private IServiceBus _serviceBus;

        /// <summary>
        /// OnDisconnected is the only place that sets this flag, and nothing in this class clears
        /// it, so State stays Disconnected from then on.
        /// </summary>
        private bool _isDisconnected;

        private IServiceBusFactory _serviceBusFactory;

        protected abstract string ServiceBusName { get; }


        #endregion

        #region Constructors and Destructors

        protected BlockableDeviceServiceBase(IServiceBusFactory serviceBusFactory)
        {
            _serviceBusFactory = serviceBusFactory;
            // The default wait is 10 * 1000 = 10000 in the timer's unit. Subclasses can replace it
            // through SetTimeout; the G1 module service, for example, sets 60000.
            _timer = CreateTimer(10 * 1000);
        }

        ~BlockableDeviceServiceBase()
        {
            Dispose();
        }

        #endregion

        #region Public Properties

        protected string RemoteDeviceNode { get; set; }

        public EventHandler Disconnected { get; set; }

        /// <summary>
        /// Disconnected takes precedence over the timer. Otherwise a running wait means a request
        /// is still outstanding.
        /// </summary>
        public DeviceState State
        {
            get
            {
                if (_isDisconnected)
                {
                    return DeviceState.Disconnected;
                }

                // Working only while a timeout wait is running, that is while a request is pending.
                return _timer != null && _timer.Enabled ? DeviceState.Working : DeviceState.Idle;
            }
        }

        public TDevice Device { get; protected set; }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The _disposed flag makes repeated calls, including the ones from the finalizers, return
        /// early.
        /// </summary>
        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }

            _disposed = true;

            if (_timer != null)
            {
                CancelWaitForTimeout();
                // The Elapsed handler is detached before disposal so that no timeout callback can
                // run against a disposed service.
                _timer.Elapsed -= DoTimerTimeout;
                _timer.Dispose();
            }

            if (_serviceBus != null)
            {
                // The disconnect notice is sent while the bus is still active. SendNodeDisconnect
                // swallows any exception, so disposal always carries on to the steps below.
                SendNodeDisconnect();

                _serviceBus.IsActive = false;
                TypeExtensions.SafeDispose(ref _serviceBus);
            }
            _serviceBusFactory = null;
            OnDisposed();
        }

        protected virtual void OnDisposed()
        {
        }

        public void SetTimeout(int timeout)
        {
            // The new interval applies to every wait armed afterwards, including connect and
            // download waits.
            _timer.Interval = timeout;
        }

        protected abstract void Connect(Action<TagWriterConnectResult, Exception> completed);


        /// <summary>
        /// The order matters: ServiceBusName reads Device, so Device must be assigned before the
        /// bus is created. RemoteDeviceNode is cleared so that a node from an earlier connection is
        /// not used before the new reply arrives.
        /// </summary>
        public void Connect(TDevice device, Action<TagWriterConnectResult, Exception> completed)
        {
            RemoteDeviceNode = null;
            Device = device;
            ServiceBus = _serviceBusFactory.Create(ServiceBusName);
            Connect(completed);
        }

        protected IServiceBus ServiceBus
        {
            get { return _serviceBus; }
            private set { _serviceBus = value; }
        }


        /// <summary>
        /// This overload expects a single reply of type TMessage from the remote node. On timeout,
        /// completed receives (null, null). If completed throws while handling a reply, it is
        /// called a second time with (null, exception).
        /// </summary>
        public void Send<TMessage>(object message, Action<TMessage, Exception> completed)
            where TMessage : class
        {
            ServiceBus.Subscribe<TMessage>(RemoteDeviceNode,
                (args, response) => Caliburn.Micro.Execute.OnUIThread(() =>
                {
                    CancelWaitForTimeout();
                    ServiceBus.UnSubscribe<TMessage>();
                    try
                    {
                        completed(response, null);
                    }
                    catch (Exception ex)
                    {
                        completed(null, ex);
                    }
                }));

            AsyncWaitForTimeout(
                () =>
                {
                    ServiceBus.UnSubscribe<TMessage>();
                    completed(null, null);
                });
            ServiceBus.Message.To(RemoteDeviceNode)
                .Send(message);
        }

        /// <summary>
        /// This overload handles a stream of replies. completed returns true to stop; false
        /// resubscribes and re-arms the timer for the next reply. For example, if three replies
        /// arrive and the callback returns false, false and then true, it runs three times and the
        /// timer is re-armed twice. On timeout, completed gets (null, null) and its return value is
        /// ignored.
        /// </summary>
        public void Send(object message, Func<object, Exception, bool> completed)
        {
            Action timeoutAction = () =>
            {
                ServiceBus.UnSubscribe<object>();
                completed(null, null);
            };
            // The variable is declared as null first so that the lambda can refer to itself when
            // it resubscribes.
            Action<IMessageArgs, object> receiveAction = null;
            receiveAction = (args, response) => Caliburn.Micro.Execute.OnUIThread(() =>
            {
                CancelWaitForTimeout();
                ServiceBus.UnSubscribe<object>();
                var stop = false;
                try
                {
                    stop = completed(response, null);
                }
                catch (Exception ex)
                {
                    stop = completed(null, ex);
                }
                if (!stop)
                {
                    ServiceBus.Subscribe(RemoteDeviceNode, receiveAction);
                    AsyncWaitForTimeout(timeoutAction);
                }
            });

            ServiceBus.Subscribe(RemoteDeviceNode, receiveAction);

            AsyncWaitForTimeout(timeoutAction);
            ServiceBus.Message.To(RemoteDeviceNode)
                .Send(message);
        }

        #endregion

        #region Methods

        /// <summary>
        /// AutoReset is false, so each Start produces at most one Elapsed.
        /// </summary>
        protected virtual ITimer CreateTimer(double interval)
        {
            var timer = new TimerAdapter(interval) { AutoReset = false };
            timer.Elapsed += DoTimerTimeout;

            return timer;
        }

        private void DoTimerTimeout(object sender, System.Timers.ElapsedEventArgs e)
        {
            // The callback is captured before CancelWaitForTimeout clears it, and it is invoked
            // after the timer has stopped.
            var callback = _timeoutCallback;
            CancelWaitForTimeout();

            callback?.Invoke();
        }

        protected virtual void AsyncWaitForTimeout(Action timeoutCallback)
        {
            // An earlier pending wait is dropped without its callback ever running.
            if (_timer.Enabled)
            {
                CancelWaitForTimeout();
            }

            _timeoutCallback = timeoutCallback;
            _timer.Start();
        }

        protected void CancelWaitForTimeout()
        {
            _timer.Stop();
            _timeoutCallback = null;
        }

        private void OnDisconnected()
        {
            _isDisconnected = true;
            Disconnected?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The notice names this bus's own Endpoint as the node that is leaving. Any exception from
        /// sending is ignored.
        /// </summary>
        private void SendNodeDisconnect()
        {
            try
            {
                if (ServiceBus != null)
                {
                    ServiceBus.Send(
                        new NetworkingNodeDisconnect
                        {
                            node_id = ServiceBus.Endpoint
                        });
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The early return means Disconnected is raised at most once. The event fires only when
        /// PeerNaming matches RemoteDeviceNode against the lost node's id.
        /// </summary>
        protected void HandleMessageNetworkingNodeLost(IMessageArgs args, MessageNetworkingNodeLost message)
        {
            if (_isDisconnected)
            {
                return;
            }

            var naming = new PeerNaming();
            if (naming.Contains(RemoteDeviceNode, message.Id))
            {
                OnDisconnected();
            }
        }

        /// <summary>
        /// Handles a peer's explicit disconnect notice the same way as a lost node, matching on
        /// node_id.
        /// </summary>
        protected void HandleNetworkingNodeDisconnect(IMessageArgs args, NetworkingNodeDisconnect message)
        {
            if (_isDisconnected)
            {
                return;
            }

            var naming = new PeerNaming();
            if (naming.Contains(RemoteDeviceNode, message.node_id))
            {
                OnDisconnected();
            }
        }

        #endregion
    }
}

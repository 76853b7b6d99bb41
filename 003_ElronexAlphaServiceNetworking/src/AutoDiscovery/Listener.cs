/*
 * Keeps one TCP network listener running with the loaded listener settings, restarting it when
 * they differ and retrying failures no more often than TimeoutReconnect allows. FailedAt carries
 * the state between calls: null while the listener runs, MinValue when settings must be reloaded,
 * and otherwise the time of the last Cleanup. Invalidate forces a reload only when freshly loaded
 * settings differ from those in use, and Reconnect does the actual start, restart or retry.
 */
using System;
using System.Net.Sockets;
using JetBrains.Annotations;
using Elronex.Library;
using Elronex.Library.Extensions;

namespace Elronex.AlphaService.Networking.AutoDiscovery
{
    public class Listener : AutoDiscoveryBase, IListener
    {
        private const int TimeoutReconnect = 30;

        private INetworkListener _listener;
        private DateTime? _failedAt = DateTime.MinValue;

        private readonly INetworkSettings _listenerSettings = new NetworkSettings();

        public Listener()
        {
        }

        internal Listener([NotNull] NLog.ILogger logger)
            : this()
        {
            Logger = logger;
        }

        protected DateTime? FailedAt
        {
            get
            {
                lock (_lockObject)
                {
                    return _failedAt;
                }
            }
            set
            {
                lock (_lockObject)
                {
                    _failedAt = value;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            Cleanup();
            base.Dispose(disposing);
        }

        public override void Invalidate()
        {
            lock (_lockObject)
            {
                // The lock covers the reload, the comparison and the FailedAt write. FailedAt
                // takes the same lock again, which a C# lock allows on the same thread.
                if (!ValidateSettings())
                {
                    FailedAt = DateTime.MinValue;
                }
            }
        }

        public override void Reconnect()
        {
            // A running listener (null) or a failure younger than TimeoutReconnect returns at
            // once.
            if (FailedAt == null || !FailedAt.Value.IsOlderThan(TimeoutReconnect))
            {
                // reconnect constraint is not yet expired
                return;
            }

            // do not reload settings if we encountered an error last time
            if (FailedAt.Value.Equals(DateTime.MinValue))
            {
                LoadSettings(_listenerSettings);
            }

            try
            {
                if (_listener != null)                    
                {
                    // The running listener is compared with the settings through its own Equals. A
                    // match marks success without restarting.
                    if (_listener.Equals(_listenerSettings))
                    {
                        // all okay - nothing to do
                        FailedAt = null;
                        return;
                    }

                    Logger.Info("Restarting listener: {0}:{1}", _listenerSettings.Address, _listenerSettings.Port);
                    // Cleanup sets FailedAt to the current time; it becomes null again once the
                    // new listener has started.
                    Cleanup();                    
                }
                else
                {
                    Logger.Info("Starting listener: {0}:{1}", _listenerSettings.Address, _listenerSettings.Port);
                }

                // A fresh listener is resolved on every start and subscribed before Start is
                // called.
                _listener = _serviceLocator.Resolve<INetworkListener>();
                _listener.TcpClientAccepted += ListenerOnTcpClientAccepted;
                _listener.Start(_listenerSettings);

                FailedAt = null;
            }
            catch (Exception ex)
            {
                // A SocketException with that message text is logged at Debug level, and any other
                // failure as fatal. In both cases Cleanup sets FailedAt to now, so the next
                // Reconnect waits TimeoutReconnect and keeps the current settings.
                if (ex is SocketException && ex.Message.Contains("Address already in use"))
                {
                    // do not log as fatal if another node is listening (e.g.: when two instances are running)
                    Logger.Debug(ex, "Failed starting listener ({0}:{1}): {2} - {3}", _listenerSettings.Address, _listenerSettings.Port, ex.GetType().Name, ex.Message);
                }
                else
                {
                    Logger.Fatal(ex, "Failed starting listener ({0}:{1}): {2} - {3}", _listenerSettings.Address, _listenerSettings.Port, ex.GetType().Name, ex.Message);
                }
                // an error occured - no need to reload settings on next try
                Cleanup();
            }
        }

        /// <summary>
        /// Loads into a new object and compares it with the settings in use, so this check never
        /// alters _listenerSettings.
        /// </summary>
        private bool ValidateSettings()
        {
            var settings = new NetworkSettings();
            LoadSettings(settings);

            return settings.Equals(_listenerSettings);
        }

        private void Cleanup()
        {
            // Every Cleanup, including those from Dispose and from a restart, records the current
            // time as FailedAt.
            FailedAt = DateTime.Now;
            if (_listener != null)
            {
                _listener.Stop();
                _listener.TcpClientAccepted -= ListenerOnTcpClientAccepted;
                _listener.SafeDispose();
                _listener = null;
            }
        }
    }
}

/*
 * A background process that opens a TCP listener on a configured address and port, polls it for
 * pending connections, wraps each accepted socket and passes it to TcpClientAccepted subscribers.
 * Start(settings) records the endpoint, rebuilds the listener and then starts the loop. Execute
 * checks Pending and sleeps between checks, so no call blocks on accept and the IsTerminated flag
 * is rechecked about every millisecond. The Equals overloads compare the stored host and port with
 * a settings object.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Elronex.AlphaService.Networking;
using Elronex.Library;
using Elronex.Library.Threading;
using NLog;

namespace Elronex.AlphaService.Addin.Networking
{
    internal class NetworkListener : BackgroundProcess, INetworkListener
    {
        private static readonly Logger Logger = NLogManager.GetLogger(typeof (NetworkListener));
        /// <summary>
        /// The pause in milliseconds after every poll, including polls that accept a client or
        /// throw.
        /// </summary>
        private const int SLEEP_THROTTLE_IN_MSEC = 1;
        private TcpListener _tcpListener;
        private bool _disposed;

        public event TcpClientAccepted TcpClientAccepted;

        public IPAddress Host { get; private set; }
        public int Port { get; private set; }

        public NetworkListener()
            : base(true)
        {
        }

        public void Start(INetworkSettings settings)
        {
            Host = settings.Address;
            Port = settings.Port;
            // The listener is created before the loop starts so Execute never polls a null
            // listener. A bind failure is rethrown, so the loop is never started.
            SetupTcpListener();
            Start("network listener");
        }

        public bool Equals(INetworkSettings settings)
        {
            return Host.Equals(settings.Address) && Port == settings.Port;
        }

        public override bool Equals(object obj)
        {
            // Only the concrete NetworkSettings type is compared by endpoint here. Any other
            // object falls back to base equality.
            var settings = obj as NetworkSettings;
            return settings != null ? Equals(settings) : base.Equals(obj);
        }

        public override int GetHashCode()
        {
            // Combines the host and port hashes. For example, a null host with port 8080 gives
            // 0*397 ^ 8080 = 8080.
            return ((Host != null ? Host.GetHashCode() : 0)*397) ^ Port;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // The guard makes the listener stop only once, even if Dispose runs more than once.
            if (_disposed) return;
            _disposed = true;
            DisposeTcpListener();
        }

        protected override void Execute()
        {
            while (!IsTerminated)
            {
                try
                {
                    // Pending returns at once, so the loop stays responsive to termination. When
                    // it is true, the following AcceptTcpClient has a connection ready.
                    if (_tcpListener.Pending())
                    {
                        AcceptNewClient();
                    }
                }
                catch (ThreadAbortException)
                {
                    Logger.Info("Network listener thread aborted");
                    break;
                }
                catch (Exception e)
                {
                    // Other failures are logged, and the loop goes on to poll again.
                    Logger.FatalException("Network listener thread failed", e);
                }
                finally
                {
                    Thread.Sleep(SLEEP_THROTTLE_IN_MSEC);
                }
            }
        }

        private void AcceptNewClient()
        {
            var tcpClient = new TcpClientWrapper(_tcpListener.AcceptTcpClient());
            Logger.Info("New tcp client accepted: {0}", tcpClient.Client.RemoteEndPoint);
            DoTcpClientAccepted(tcpClient);
        }

        private void DoTcpClientAccepted(TcpClientWrapper tcpClient)
        {
            var handler = TcpClientAccepted;
            if (handler != null)
            {
                // Subscribers run on the listener thread with the wrapper as sender and null
                // arguments. A slow handler delays the next accept.
                handler(tcpClient, null);
            }
        }

        private void SetupTcpListener()
        {
            // Any earlier listener is stopped first, so restarting with new settings does not keep
            // the old port bound.
            DisposeTcpListener();
            try
            {
                _tcpListener = new TcpListener(Host, Port);
                _tcpListener.Start();
                Logger.Info("Listening to {0}", _tcpListener.LocalEndpoint);
            }
            catch (Exception e)
            {
                Logger.FatalException(String.Format("Failed creating tcpListener on {0}:{1}", Host, Port), e);
                throw;
            }
        }

        private void DisposeTcpListener()
        {
            if (_tcpListener == null) return;
            _tcpListener.Stop();
            _tcpListener = null;
        }
    }
}

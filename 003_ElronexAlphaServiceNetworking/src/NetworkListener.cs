/*
 * Runs a TCP accept loop as a background process. Start(settings) records the host and port, binds
 * and starts a TcpListener, then calls the base Start with a "host:port" string. Execute polls
 * Pending until the process is terminated. For each waiting connection it accepts the client,
 * wraps it in a TcpClientWrapper and raises TcpClientAccepted. Errors inside the loop are logged
 * and the loop goes on; a thread abort ends it. Equality and hashing compare only the listening
 * address and port.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using NLog;
using Elronex.Library;
using Elronex.Library.Threading;

namespace Elronex.AlphaService.Networking
{
  public class NetworkListener : BackgroundProcess, INetworkListener
  {
    #region members

    private static readonly Logger Logger = NLogManager.GetLogger(typeof (NetworkListener));
    /// <summary>
    /// Pause after every pass of the loop, including one that accepted a client, so at most one
    /// connection is taken per pass.
    /// </summary>
    private const int SLEEP_THROTTLE_IN_MSEC = 1;

    private TcpListener _tcpListener;

    private bool _disposed;

    #endregion

    #region construct and destruct

    public NetworkListener()
      : base(true)
    {
    }

    #endregion

    #region Implementation of INetworkListener

    public event TcpClientAccepted TcpClientAccepted;

    public IPAddress Host { get; private set; }
    public int Port { get; private set; }

    /// <summary>
    /// If SetupTcpListener fails to bind, it rethrows before the base Start is reached.
    /// </summary>
    public void Start(INetworkSettings settings)
    {
      Host = settings.Address;
      Port = settings.Port;

      SetupTcpListener();

      Start(Host + @":" + Port);
    }

    /// <summary>
    /// Requires Start to have run first, because Host is only set there.
    /// </summary>
    public bool Equals(INetworkSettings settings)
    {
      return Host.Equals(settings.Address) && Port == settings.Port;
    }

    #endregion

    /// <summary>
    /// Any settings object is compared by address and port; every other object falls back to the
    /// base class comparison.
    /// </summary>
    public override bool Equals(object obj)
    {
      INetworkSettings settings = obj as INetworkSettings;

      if (settings != null)
        return Equals(settings);

      return base.Equals(obj);
    }

    public override int GetHashCode()
    {
      // Example: with Host null the hash is 0*397 ^ 4711 = 4711, so it is just the port.
      return ((Host != null ? Host.GetHashCode() : 0)*397) ^ Port;
    }

    #region Overrides of BackgroundProcess

    /// <summary>
    /// The base disposal runs first. The flag ensures the listener is stopped only once, even if
    /// Dispose is called again.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);

      if (_disposed)
        return;
      _disposed = true;

      DisposeTcpListener();
    }

    protected override void Execute()
    {
      while (!IsTerminated)
      {
        try
        {
          // Pending does not block, so the loop keeps checking IsTerminated instead of sitting
          // inside AcceptTcpClient.
          if (_tcpListener.Pending())
            AcceptNewClient();
        }
        catch (ThreadAbortException)
        {
          Logger.Info("Network listener thread aborted");
          break;
        }
        catch (Exception ex)
        {
          // The error is logged as fatal, but the loop does not exit; only termination or a thread
          // abort stops it.
          Logger.FatalException("Network listener thread failed", ex);
        }
        finally
        {
          Sleep(SLEEP_THROTTLE_IN_MSEC);
        }
      }
    }

    #endregion

    #region [---- AcceptNewClient ----]

    private void AcceptNewClient()
    {
      TcpClient tcpClient = _tcpListener.AcceptTcpClient();

      Logger.Info<EndPoint>("New tcp client accepted: {0}", tcpClient.Client.RemoteEndPoint);

      DoTcpClientAccepted(new TcpClientWrapper(tcpClient));
    }

    #endregion

    #region [---- TcpClientAccepted ----]

    /// <summary>
    /// The second argument is null here. The peer beacon passes the remote node id in that slot,
    /// but an inbound TCP client has no known id.
    /// </summary>
    private void DoTcpClientAccepted(TcpClientWrapper tcpClient)
    {
      if (TcpClientAccepted != null)
        TcpClientAccepted(tcpClient, null);
    }

    #endregion

    #region [---- TcpListener Methods ----]

    private void SetupTcpListener()
    {
      // Stops any earlier listener first, so a repeated Start replaces it rather than keeping the
      // old socket open.
      DisposeTcpListener();
      try
      {
        _tcpListener = new TcpListener(Host, Port);
        _tcpListener.Start();

        Logger.Info<EndPoint>("Listening to {0}", _tcpListener.LocalEndpoint);
      }
      catch (Exception ex)
      {
        Logger.FatalException(string.Format("Failed creating tcpListener on {0}:{1}", Host, Port), ex);
        throw;
      }
    }

    private void DisposeTcpListener()
    {
      if (_tcpListener == null)
        return;

      // Stop releases the socket. Clearing the field makes a second call return early.
      _tcpListener.Stop();
      _tcpListener = null;
    }

    #endregion
  }
}

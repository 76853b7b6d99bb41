using System;
using System.Linq;
using System.Net.Sockets;
using Elronex.Device.Contracts;
using NLog;
using Elronex.Library;
using Elronex.Library.Extensions;

namespace Elronex.Device.Base
{
	/// <summary>
	/// Device wrapping a TcpClient; Receive returns null when nothing is available.
	/// </summary>
	public class TcpDevice : IDevice
	{
		private static readonly NLog.Logger Logger = NLogManager.GetLogger(typeof(TcpDevice));
		private TcpClient _tcpClient;
		private readonly System.Net.IPEndPoint _remoteEndPoint;

		public TcpDevice(TcpClient tcpClient)
		{
			if (tcpClient == null)
				throw new ArgumentNullException("TCP client not set");

			_tcpClient = tcpClient;
			_remoteEndPoint = (System.Net.IPEndPoint)tcpClient.Client.RemoteEndPoint;
		}

		~TcpDevice()
		{
			if (_tcpClient != null && _tcpClient.Client != null)
				Dispose();
		}

		/// <summary>
		/// Returns if the client is connected
		/// </summary>
		/// <returns>true if the client is connected</returns>
		public virtual bool IsOpen
		{
			get
			{
				// A client closed by Close has no socket, or a disposed one, to ask.
				if (_tcpClient.Client == null || !_tcpClient.Connected)
					return false;

				// A readable socket with nothing to peek means the peer closed the connection;
				// Peek leaves the data in the socket.
				if (_tcpClient.Client.Poll(0, SelectMode.SelectRead) == true)
				{
					try
					{
						var data = new byte[1];
						if (_tcpClient.Client.Receive(data, SocketFlags.Peek) == 0)
							return false;
					}
					catch
					{
						// Any socket error while peeking is treated as disconnected.
						return false;
					}
				}
				return true;
			}
		}

		/// <summary>
		/// Returns if tcpclient has new data
		/// </summary>
		public virtual bool IsDataAvailable
		{
			get { return IsOpen && _tcpClient.Available > 0; }
		}

		public void Dispose()
		{
			if (IsOpen)
				Close();
		}

		/// <summary>
		/// Open tcp client
		/// </summary>
		public virtual void Open()
		{
			if (IsOpen)
				return;

			Logger.Info("Opening device {0}", _remoteEndPoint);
			try
			{
				// A socket connects only once, so a new client of the same address family connects
				// to the endpoint the device was made with; a client that was never connected gives
				// none, and opening it fails.
				_tcpClient.Close();
				_tcpClient = new TcpClient(_remoteEndPoint.AddressFamily);
				_tcpClient.Connect(_remoteEndPoint);
				Logger.Debug("Device opened successfully {0}", _tcpClient.Client.RemoteEndPoint);
			}
			catch (Exception ex)
			{
				Logger.FatalException(String.Format("Opening device failed {0}", _remoteEndPoint), ex);
				throw;
			}
		}

		/// <summary>
		/// Closes tcp client
		/// </summary>
		public virtual void Close()
		{
			if(IsOpen)
				_tcpClient.Close();
		}

		/// <summary>
		/// Sends given bytes via tcp/ip transport layer
		/// </summary>
		/// <param name="bytes">bytes to send</param>
		public virtual void Send(byte[] bytes)
		{
			if (bytes == null || bytes.Length == 0) 
				return;

			Logger.Trace(() => String.Format("Device {0} sending data: {1}", _tcpClient.Client.RemoteEndPoint, bytes.ToHex()));

			try
			{
				var networkStream = _tcpClient.GetStream();
				networkStream.Write(bytes, 0, bytes.Length);
				networkStream.Flush();
			}
			catch (Exception ex)
			{
				Logger.FatalException(String.Format("Failed writing bytes (device:{0}).", _tcpClient.Client.RemoteEndPoint), ex);
				throw;
			}
		}

		/// <summary>
		/// Try to receive bytes 
		/// </summary>
		/// <returns>bytes</returns>
		public virtual byte[] Receive()
		{
			if (!IsDataAvailable)
				return null;

			try
			{
				var networkStream = _tcpClient.GetStream();

				var receiveBuffer = new byte[4096];
				// Reads at most 4096 bytes per call; longer data arrives in later calls.
				int len = networkStream.Read(receiveBuffer, 0, receiveBuffer.Length);
				if (len == 0) return null;

				var receivedBytes = receiveBuffer.Take(len).ToArray();

				Logger.Trace(() => String.Format("Device {0} received data: {1}", _tcpClient.Client.RemoteEndPoint, receivedBytes.ToHex()));

				return receivedBytes;
			}
			catch (Exception ex)
			{
				Logger.FatalException(String.Format("Failed reading bytes (device:{0}).", _tcpClient.Client.RemoteEndPoint), ex);
				throw;
			}
		}

		private bool IsClientConnected()
		{
			if(_tcpClient.Client.Poll(0, SelectMode.SelectRead))
			{
				var checkConn = new byte[1];
				return _tcpClient.Client.Receive(checkConn, SocketFlags.Peek) == 0 ? false : true;
			}
			return true;
		}
	}
}

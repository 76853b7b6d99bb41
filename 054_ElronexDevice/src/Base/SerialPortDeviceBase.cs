using System;
using System.IO.Ports;
using Elronex.Device.Contracts;
using Elronex.Library;
using Elronex.Library.Extensions;
using NLog;

namespace Elronex.Device.Base
{
	/// <summary>
	/// Serial device that collects incoming data in _byteBuffer from the port's DataReceived event
	/// and opens or closes the port around send/receive pairs.
	/// </summary>
	public abstract class SerialPortDeviceBase : IDevice
	{
        /// <summary>
        /// Number of sends not yet matched by a Receive; the port opens when it goes from 0 and
        /// closes when it returns to 0, unless the caller had opened it.
        /// </summary>
        private int sendBeforeReadCount;
        /// <summary>
        /// Set when Send opened the port, so a port the caller opened stays open while the rest of
        /// a reply arrives.
        /// </summary>
        private bool openedBySend;
		protected SerialPort _serialPort;

		public SerialPortDeviceBase(SerialPort serialPort)
		{
			if (serialPort == null)
				throw new ArgumentNullException("Serial port not set");

			_serialPort = serialPort;
		}

		~SerialPortDeviceBase()
		{
			Dispose();
		}

		/// <summary>
		/// Returns if serial port is open
		/// </summary>
		public virtual bool IsOpen
		{
			get { return _serialPort != null && _serialPort.IsOpen; }
		}

		/// <summary>
		/// Returns if serial port has new data
		/// </summary>
		public virtual bool IsDataAvailable
		{
			// Data counts only while the port is open; bytes left over from a closed session are
			// not reported.
			get { return IsOpen && !_byteBuffer.IsEmpty; }
		}

		public void Dispose()
		{
			if (IsOpen)
				Close();

			if (_serialPort != null)
			{
				_serialPort.Dispose();
				_serialPort = null;
			}
		}

		/// <summary>
		/// Open serial port
		/// </summary>
		public virtual void Open()
		{
			if (IsOpen)
				return;

            Logger.Info("Opening device {0}", _serialPort.PortName);
			try
			{
				// The handler is attached before Open so data arriving right after opening is
				// captured.
				_serialPort.DataReceived +=OnDataReceived;				
                _serialPort.Open();
			    Logger.Debug("Device opened successfully {0}", GetLogInfo());
			}
			catch (Exception ex)
			{
				Logger.FatalException(String.Format("Opening device failed {0}", GetLogInfo()), ex);
				throw;
			}
		}

		/// <summary>
		/// Closes serial port
		/// </summary>
		public virtual void Close()
		{
			if (IsOpen)
			{
				_serialPort.Close();
				// The handler is detached on close so reopening does not subscribe it twice.
				_serialPort.DataReceived -= OnDataReceived;
			}
		}

		/// <summary>
		/// Sends given bytes via serial port
		/// </summary>
		/// <param name="bytes">bytes to send</param>
		public virtual void Send(byte[] bytes)
		{
			if (bytes == null || bytes.Length == 0)
				return;

			Logger.Trace(() => String.Format("Device {0} sending data: {1}", GetLogInfo(), bytes.ToHex()));

            // Opens the port on the first send of a pair; later sends reuse the open port.
            if (sendBeforeReadCount == 0)
            {
                openedBySend = !IsOpen;
                Open();
            }
            sendBeforeReadCount++;
            
		    try
			{
				InternalSend(bytes);
			}
			catch (Exception ex)
			{
				Logger.FatalException(String.Format("Failed writing bytes (device:{0}).", GetLogInfo()), ex);
				throw;
			}
		}

		/// <summary>
		/// Returns the next received bytes from the buffer
		/// </summary>
		/// <returns>bytes</returns>
		public virtual byte[] Receive()
		{
		    // Returns an empty array rather than null, and in that case the send counter is left
		    // unchanged.
		    if (!IsDataAvailable)
                return new byte[0];
		    
            try
            {
                var receivedBytes = _byteBuffer.Pop();
                if (receivedBytes == null || receivedBytes.Length == 0)
                    return new byte[0];

                Logger.Trace(() => String.Format("Device {0} received data: {1}", GetLogInfo(), receivedBytes.ToHex()));

                return receivedBytes;
            }
            catch (Exception ex)
            {
                Logger.FatalException(String.Format("Failed reading bytes (device:{0}).", GetLogInfo()), ex);
                throw;
            }
            finally
            {
                // Every Receive that gets past the availability check decrements the counter, even
                // after an exception, and closes the port when it reaches 0 if Send opened it.
                sendBeforeReadCount--;
                if (sendBeforeReadCount == 0 && openedBySend)
                    Close();
            }
		}

		/// <summary>
		/// Adds new received bytes to buffer
		/// </summary>
		protected abstract int InternalReceive();

		/// <summary>
		/// Sends given bytes via serial port
		/// </summary>
		/// <param name="bytes">bytes to send</param>
		protected abstract void InternalSend(byte[] bytes);

		/// <summary>
		/// Filled by InternalReceive on the event thread and drained by Receive.
		/// </summary>
		protected readonly ByteBuffer _byteBuffer = new ByteBuffer();

		/// <summary>
		/// Is called when serial port has new data and reads it into the buffer.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void OnDataReceived(object sender, SerialDataReceivedEventArgs e)
		{
			InternalReceive();
		}

        protected NLog.Logger Logger = NLogManager.GetLogger(typeof(SerialPortDeviceBase));

		protected string GetLogInfo()
		{
			return _serialPort.PortName;
		}
	}
}

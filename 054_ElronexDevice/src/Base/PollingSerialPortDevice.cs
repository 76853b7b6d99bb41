/*
 * Serial device that reads on demand: each Receive on an open port first reads the port into the
 * buffer, then returns the buffer's next entry.
 */
using NLog;
using Elronex.Library;

namespace Elronex.Device.Base
{
	public class PollingSerialPortDevice : SerialPortDeviceBinary
	{
        private const int READ_TIMEOUT = 1;
        private const int READ_BUFFERSIZE = 1;
		
        public PollingSerialPortDevice(System.IO.Ports.SerialPort serialPort)
			: base(serialPort)
		{
            Logger = NLogManager.GetLogger(typeof(PollingSerialPortDevice));
		}

		public override void Open()
		{
			if (IsOpen)
				return;

			// ReadBufferSize cannot be changed on an open port, so both settings come before
			// base.Open.
			_serialPort.ReadTimeout = READ_TIMEOUT;
			_serialPort.ReadBufferSize = READ_BUFFERSIZE;
			
            base.Open();
		}

		public override byte[] Receive()
		{
			// OnDataReceived ignores its arguments, so nulls are enough here.
			if (IsOpen)
				OnDataReceived(null, null);

			return base.Receive();
		}
	}
}

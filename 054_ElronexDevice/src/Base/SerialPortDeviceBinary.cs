/*
 * Serial device that moves raw bytes. Each data event reads up to 4096 bytes and pushes exactly
 * the bytes read into the buffer.
 */
using System.IO.Ports;
using System.Linq;

namespace Elronex.Device.Base
{
	public class SerialPortDeviceBinary : SerialPortDeviceBase
	{
		public SerialPortDeviceBinary(SerialPort serialPort)
			: base(serialPort)
		{
		}

		protected override int InternalReceive()
		{
			var buffer = new byte[4096];
			int receivedCount = _serialPort.Read(buffer, 0, buffer.Length);
			// add to list of bytes
			_byteBuffer.Push(buffer.Take(receivedCount).ToArray());

			return receivedCount;
		}

		protected override void InternalSend(byte[] bytes)
		{
			_serialPort.Write(bytes, 0, bytes.Length);
		}
	}
}

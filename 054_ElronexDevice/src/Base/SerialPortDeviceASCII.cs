/*
 * Serial device whose wire format is text lines of hex: Send writes ToHex output with its spaces
 * removed as one line, and each received line is parsed back two characters per byte.
 */
using System;
using System.Globalization;
using System.IO.Ports;
using Elronex.Library.Extensions;

namespace Elronex.Device.Base
{
	/// <summary>
	/// Sends and receives data via serial port in human readable ASCII characters
	/// </summary>
	public class SerialPortDeviceASCII : SerialPortDeviceBase
	{
		public SerialPortDeviceASCII(SerialPort serialPort)
			: base(serialPort)
		{
		}

		protected override int InternalReceive()
		{
			var line = _serialPort.ReadLine();
			_byteBuffer.Push(GetByteArrayFromString(line));
		    // Returns the character count, not the byte count: "0A1B" pushes 2 bytes but returns
		    // 4.
		    return line != null ? line.Length : 0;
		}

		protected override void InternalSend(byte[] bytes)
		{
			_serialPort.WriteLine(bytes.ToHex().Replace(" ", string.Empty)); // bytes in hex representation
		} 

		private byte[] GetByteArrayFromString(string str)
		{
			// An empty line pushes null, not an empty array.
			if (str.Length < 1)
				return null;

			// An odd trailing character is dropped: "0A1" gives one byte, 0x0A.
			var bytes = new byte[str.Length / 2];

			for (int i = 0; i < bytes.Length; i++)
			{
				bytes[i] = byte.Parse(str.Substring(i * 2, 2), NumberStyles.HexNumber);
			}

			return bytes;
		}
	}
}

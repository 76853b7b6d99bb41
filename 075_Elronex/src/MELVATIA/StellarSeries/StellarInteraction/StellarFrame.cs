/*
 * Builds outgoing frames from a little-endian header and an optional payload placed at offset
 * HeaderLength. Id is set to MasterHeader and Length to the full frame size. A final XOR checksum
 * byte covers everything before it.
 */
using System;
using Elronex.ErrorDetection;
using Elronex.Serialization;
using MELVATIA.StellarSeries.Protocol;


namespace MELVATIA.StellarSeries.StellarInteraction
{
	public class StellarFrame
	{
		// Framing
		public const byte MasterHeader = 0x05;
		public const int HeaderLength = 0x05;
		public const int FooterLength = 0x01;

		private static readonly PackedStructMarshaler<StellarHeader> marshaler = new PackedStructMarshaler<StellarHeader>();


		public static byte[] CreatePayloadedMessage(byte[] messagePayload, StellarHeader header)
		{
			// header length + payload length + checksum length
			var length = (byte)(messagePayload.Length + HeaderLength + FooterLength);
			
			// header is a struct passed by value, so these writes do not reach the caller's copy.
			header.Length = length;
			header.Id = MasterHeader;

			byte[] headerBytes = marshaler.Serialize(header, ByteOrder.LittleEndian);

		  var buffer = new byte[length];

			Buffer.BlockCopy(headerBytes, 0, buffer, 0, headerBytes.Length);
			Buffer.BlockCopy(messagePayload, 0, buffer, HeaderLength, messagePayload.Length);

			byte checksum = XorChecksum.Calculate(buffer, HeaderLength + messagePayload.Length);

			// Footer length always 1
			Buffer.SetByte(buffer, length - 1, checksum);

			return buffer;
		}

		public static byte[] CreateNoPayloadMessage(StellarHeader header)
		{

			// header length + no payload data + checksum
			byte length = (byte)(HeaderLength + 0 + FooterLength);

			header.Length = length;
			header.Id = MasterHeader;

			byte[] headerBytes = marshaler.Serialize(header, ByteOrder.LittleEndian);

			var buffer = new byte[length];

			Buffer.BlockCopy(headerBytes, 0, buffer, 0, headerBytes.Length);

			byte checksum = XorChecksum.Calculate(buffer, HeaderLength); 

			// Footer length always 1
			Buffer.SetByte(buffer, length - 1, checksum);

			return buffer;
		}
	}



}

using System;
using Elronex.Stellar.Data;
using Elronex.ErrorDetection;

namespace MELVATIA.StellarSeries.StellarInteraction
{
	public class CallReturn
	{
		private readonly IStellarSerializable parameterData;

		public CallReturn(CallType callType, IStellarSerializable parameterData)
		{
			this.CallType = callType;
			this.parameterData = parameterData;
		}

		public byte[] Call()
		{
			// Serialize the parameters
			var parametersBytes = parameterData.ToByte();

			// The total 6 + n must fit in one byte, so parameters longer than 249 bytes wrap the
			// length.
			byte parameterLength = (byte)parametersBytes.Length;

			// Five header bytes, the parameters, one checksum byte. With no parameters the frame
			// is 05 06 00 TypeH TypeL checksum.
			var buffer = new byte[6 + parameterLength];

			//5                         (Header)
			//n+6                       (Length)
			//n/a                       (Length Fill)

			//n/a = Type_H              (Most Significate)
			//n/a = Type_L              (Least Significate)

			//n/a = Parameters          (Arguments) 

			//n/a = Checksum            (Byte Wise Xor) (Add Back)	

			buffer[0] = 0x05;
			buffer[1] = (byte)(6 + parameterLength);
			buffer[2] = 0x00;
			buffer[3] = (byte)((ushort)CallType >> 8);
			buffer[4] = (byte)((ushort)CallType >> 0);

			if(parametersBytes.Length > 0)
			{
				Buffer.BlockCopy(parametersBytes, 0, buffer, 5, parametersBytes.Length);
			}

			// Calculate the xor	
			byte checksum = XorChecksum.Calculate(buffer, buffer.Length - 1);

			Buffer.SetByte(buffer, buffer.Length - 1, checksum);

			// return the byte[] to send to the detector

			return buffer;
		}


		public byte[] Return
		{
			get;
			set;
		}

		public CallType CallType
		{
			get;
			private set;
		}


		public bool HasReturn
		{
			get
			{
				return Return != null;
			}
		}

		/// <summary>
		/// Needs a Return of at least two bytes; the status sits just before the checksum and 0x06
		/// means acknowledged.
		/// </summary>
		public bool ReturnIsNack
		{
			get
			{
				// 5 bytes, call type, status, chksum
				return Return[Return.Length - 2] != 0x06;
			}
		}
	}
}

/*
 * Base of every decoded log slot: holds the raw chunk passed in by a subclass constructor and
 * reads ReceivedCrc from bytes 18–19 when the chunk is set.
 */
using System;
using System.Linq;

namespace Elronex.AlphaControl.Business_Infrastructure
{
	internal class SlsLogData
	{
		private SlsLogData()
		{
		}

		protected SlsLogData(byte[] chunk)
		{
			Chunk = chunk;
		}

		public ushort ReceivedCrc { get; private set; }

		public byte[] Chunk
		{
			get { return _chunk; }

			private set
			{
				_chunk = value;

				ReceivedCrc = BitConverter.ToUInt16(_chunk, 18);

				byte[] contentBuffer = new byte[18];
				Array.Copy(_chunk.ToArray(), contentBuffer, 18);
			}
		}

		private byte[] _chunk;
	}
}

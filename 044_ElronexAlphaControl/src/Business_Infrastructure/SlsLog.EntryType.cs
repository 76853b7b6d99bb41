/*
 * Session-start entry: it adds the four-byte session ID read at byte 7, which SlsSession copies
 * when the entry is added.
 */
using System;

namespace Elronex.AlphaControl.Business_Infrastructure
{
	class SlsLogSessionStartEntry : SlsLogEntry
	{
		public SlsLogSessionStartEntry(byte[] chunk, ushort sessionEntryNumber, DateTime timeStamp, SlsLogEntryType type)
				: base(chunk, sessionEntryNumber, timeStamp, type)
		{
			SessionId = BitConverter.ToUInt32(chunk, 7);
		}

		public uint SessionId { get; private set; }
	}
}

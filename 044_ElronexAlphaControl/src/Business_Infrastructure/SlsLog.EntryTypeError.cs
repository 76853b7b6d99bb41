/*
 * Fatal-error entry and base of the warning entry: it carries the four-byte error code read at
 * byte 7.
 */
using System;

namespace Elronex.AlphaControl.Business_Infrastructure
{
	class SlsLogErrorEntry : SlsLogEntry
	{
		public SlsLogErrorEntry(byte[] chunk, ushort sessionEntryNumber, DateTime timeStamp, SlsLogEntryType type)
				: base(chunk, sessionEntryNumber, timeStamp, type)
		{
			ErrorCode = BitConverter.ToUInt32(chunk, 7);
		}

		public uint ErrorCode { get; private set; }
	}
}

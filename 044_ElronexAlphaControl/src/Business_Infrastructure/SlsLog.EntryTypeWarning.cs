/*
 * Warning entry: it reuses the error-code decoding, and SlsLog excludes this type when it handles
 * errors.
 */
using System;

namespace Elronex.AlphaControl.Business_Infrastructure
{
	class SlsLogWarningEntry : SlsLogErrorEntry
	{
		public SlsLogWarningEntry(byte[] chunk, ushort sessionEntryNumber, DateTime timeStamp, SlsLogEntryType type)
				: base(chunk, sessionEntryNumber, timeStamp, type)
		{
		}
	}
}

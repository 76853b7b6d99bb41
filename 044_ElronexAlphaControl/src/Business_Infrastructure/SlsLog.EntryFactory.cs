/*
 * Decodes a chunk's common header and builds the entry subclass for its type: the entry number is
 * in bytes 0–1, a seconds count in bytes 2–5 and the type in byte 6.
 */
using System;

namespace Elronex.AlphaControl.Business_Infrastructure
{
	static class SlsLogEntryFactory
	{
		public static SlsLogEntry GetLogEntry(byte[] chunk)
		{
			var entryNumber = BitConverter.ToUInt16(chunk, 0);

			var upTime = BitConverter.ToUInt32(chunk, 2);
			// The seconds count is added to 1970-01-01 with an unspecified kind, so 86400 gives
			// 1970-01-02.
			var timestamp = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Unspecified).AddSeconds(upTime);

			// Convert.ToSByte throws for a byte above 127, and the data factory turns that into an
			// unknown entry.
			var type = (SlsLogEntry.SlsLogEntryType)Convert.ToSByte(chunk[6]);

			switch (type)
			{
				case SlsLogEntry.SlsLogEntryType.InitialEntryOfIncident:
					return new SlsLogSessionStartEntry(chunk, entryNumber, timestamp, type);

				case SlsLogEntry.SlsLogEntryType.FatalError:
					return new SlsLogErrorEntry(chunk, entryNumber, timestamp, type);

				case SlsLogEntry.SlsLogEntryType.Warning:
					return new SlsLogWarningEntry(chunk, entryNumber, timestamp, type);

				// All other types, including numbers from 14 to 127 that match no enum member, are
				// decoded as state entries.
				default:
					return new SlsLogStateEntry(chunk, entryNumber, timestamp, type);
			}
		}
	}
}

/*
 * Sorts one chunk into a kind: seven leading 0xFF bytes make it invalid, any decoding exception
 * makes it unknown, and anything else becomes a typed entry.
 */
using System;
using System.Linq;

namespace Elronex.AlphaControl.Business_Infrastructure
{
	static class SlsLogDataFactory
	{
		public static SlsLogData GetLogData(byte[] chunk)
		{
			try
			{
				if (chunk.Take(7).All(x => x.Equals(byte.MaxValue)))
				{
					return new SlsLogInvalidEntry(chunk);
				}

				return SlsLogEntryFactory.GetLogEntry(chunk);
			}
			catch
			{
				return new SlsLogUnknownEntry(chunk);
			}
		}
	}
}

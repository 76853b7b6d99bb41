/*
 * Groups the entries of one session and rebuilds a memory image for them. Parse opens a session at
 * each session-start entry and feeds it the following entries through AddLogEntry, which takes
 * SessionId and SessionStart from the start entry. RawBytes rebuilds its array on every get.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elronex.AlphaControl.Business_Infrastructure
{
	class SlsSession
	{
		public SlsSession(string serialNumber, DateTime logTime)
		{
			SerialNumber = serialNumber;
			LogTime = logTime;

			LogEntries = new List<SlsLogEntry>();
		}

		public void AddLogEntry(SlsLogEntry entry)
		{
			if (entry is SlsLogSessionStartEntry sessionStartEntry)
			{
				SessionId = sessionStartEntry.SessionId;
				SessionStart = sessionStartEntry.TimeStamp;
			}

			LogEntries.Add(entry);
		}

		public string SerialNumber { get; private set; }
		public DateTime LogTime { get; private set; }

		public uint SessionId { get; private set; }
		public DateTime SessionStart { get; private set; }

		public List<SlsLogEntry> LogEntries { get; private set; }

		public byte[] RawBytes
		{
			get
			{
				var rawBytes = new List<byte>();

				// The image is zeroed management slots, then the entry chunks in insertion order,
				// then one 0xFF slot. With three entries that is 40 + 60 + 20 = 120 bytes before
				// AddLogHeader wraps it.
				for (var i = 0; i < SlsLog.NumberOfManagememtLogEntries; i++)
				{
					SetBytes(rawBytes, SlsLog.LogEntrySizeInBytes, 0);
				}

				foreach (var log in LogEntries)
				{
					rawBytes.AddRange(log.Chunk);
				}

				SetBytes(rawBytes, SlsLog.LogEntrySizeInBytes, 255);

				rawBytes = CompressingDataLog.AddLogHeader(rawBytes.ToArray(), LogTime, SerialNumber).ToList();

				return rawBytes.ToArray();
			}
		}

		private void SetBytes(List<byte> rawBytes, int repeatNumber, byte value)
		{
			for (int i = 0; i < repeatNumber; i++)
			{
				rawBytes.Add(value);
			}
		}
	}
}

/*
 * Represents one recording session: its session-start entry and every entry that followed it until
 * the next start. RemoveInvalidEntries is meant to run once all entries are added. It cuts the
 * list at the first non-periodical entry after the periodical run or at the first break in the
 * minute counter, whichever comes first, and stamps each periodical entry with its wrap offset.
 * RawBytes then rebuilds a self-contained binary from the shared leading pages and the remaining
 * entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elronex.Library;

namespace Elronex.AlphaControl.Business_Infrastructure
{
    internal class AlphaLogSession
    {
        private readonly byte[] leadingDataPages;

        public AlphaLogSession(string serialNumber, DateTime logTime, byte[] leadingDataPages, AlphaLinkLogSessionStartEntry sessionStartEntry)
        {
            SerialNumber = serialNumber;
            LogTime = logTime;
            this.leadingDataPages = leadingDataPages;
            SessionStart = sessionStartEntry.SessionStart;
            LogEntries = new List<IAlphaLinkLogEntry>() { sessionStartEntry };
        }

        public void AddLogEntry(IAlphaLinkLogEntry entry)
        {
            LogEntries.Add(entry);
        }

        public String SerialNumber { get; private set; }
        public DateTime LogTime { get; private set; }
        public DateTime SessionStart { get; private set; }
        public List<IAlphaLinkLogEntry> LogEntries { get; private set; }

        public byte[] RawBytes
        {
            get
            {
                var rawBytes = new List<byte>();
                rawBytes.AddRange(this.leadingDataPages);
                foreach (var logEntry in LogEntries)
                {
                    rawBytes.AddRange(logEntry.Data);
                }

                // Four 0xFF bytes close the data, the same pattern that identifies the end-of-log
                // entry.
                SetBytes(rawBytes, 4, 0xff);
                rawBytes = CompressingDataLog.AddLogHeader(rawBytes.ToArray(), LogTime, SerialNumber).ToList();
                return rawBytes.ToArray();
            }
        }

        private void SetBytes(ICollection<byte> rawBytes, int repeatNumber, byte value)
        {
            for (int i = 0; i < repeatNumber; i++)
            {
                rawBytes.Add(value);
            }
        }

        public void RemoveInvalidEntries()
        {
            // IndexOf(null) returns -1 when there is no periodical entry, so such a session is
            // left unchanged.
            int start = LogEntries.IndexOf(LogEntries.FirstOrDefault(x => x is AlphaLinkLogPeriodicalEntry));
            if (start >= 0)
            {
                List<IAlphaLinkLogEntry> entriesAfterStart = LogEntries.GetRange(start, LogEntries.Count - start);
                IAlphaLinkLogEntry firstNonPeriodical = entriesAfterStart.FirstOrDefault(x => !(x is AlphaLinkLogPeriodicalEntry));

                int firstInvalid = -1;
                if (firstNonPeriodical != null)
                {
                    // The index is relative to entriesAfterStart, so start is added back to get a
                    // LogEntries index.
                    firstInvalid = start + entriesAfterStart.IndexOf(firstNonPeriodical);
                }

                // lastMinute starts at 0, so the first periodical entry passes only with counter 0
                // or 1. Any other value removes everything from that entry onward.
                int lastMinute = 0;
                int minOffset = 0;

                CheckForInvalidPeriodicalEntries(start, ref firstInvalid, ref lastMinute, ref minOffset);

                if (firstInvalid >= 0)
                {
                    LogEntries.RemoveRange(firstInvalid, LogEntries.Count - firstInvalid);
                }
            }
        }

        /// <summary>
        /// A worked wrap: after counter 127 is accepted, minOffset becomes 128, so a following raw
        /// 0 reads as 128, and 128 - 127 = 1 keeps the run valid. A jump such as 5 to 7 marks the
        /// entry with 7 as the first invalid one.
        /// </summary>
        private void CheckForInvalidPeriodicalEntries(int indexOfFirstPeriodical, ref int indexOfFirstInvalidEntry, ref int lastMinute, ref int minOffset)
        {
            foreach (var entry in LogEntries.GetRange(indexOfFirstPeriodical, LogEntries.Count - indexOfFirstPeriodical).OfType<AlphaLinkLogPeriodicalEntry>())
            {
                // The offset is written before the check, so even the failing entry carries the
                // current offset.
                entry.MinuteOffset = minOffset;

                int lastCounter = lastMinute & 0x7F;

                if ((entry.MinutesFromStart - lastMinute == 1) ||
                    (entry.MinutesFromStart == 0 &&
                    (lastCounter == 0 || lastCounter == 0x7f)))
                {
                    if ((entry.MinutesFromStart & 0x7F) == 0x7F)
                    {
                        minOffset += 0x80;
                    }
                    lastMinute = entry.MinutesFromStart;
                }
                else
                {
                    int index = LogEntries.IndexOf(entry);
                    // Keeps the earlier of this index and the cut at the first non-periodical
                    // entry.
                    if (indexOfFirstInvalidEntry == -1 || indexOfFirstInvalidEntry > index)
                    {
                        indexOfFirstInvalidEntry = index;
                    }
                    break;
                }
            }
        }

    }
}

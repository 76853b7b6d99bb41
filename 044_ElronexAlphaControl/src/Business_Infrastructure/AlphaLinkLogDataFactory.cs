/*
 * Splits the log-entry region into typed entries. ParseLogData copies the bytes into a list that
 * each parser shrinks from the front, and repeats until the list is empty; the loop body runs once
 * even for empty input.
 */
using System.Collections.Generic;
using System.Linq;

namespace Elronex.AlphaControl.Business_Infrastructure
{
    internal class AlphaLinkLogDataFactory
    {
        private readonly LogEntryParserDictionary _parserDictionary;
        public AlphaLinkLogDataFactory()
        {
            _parserDictionary = new LogEntryParserDictionary();
        }

        public IEnumerable<IAlphaLinkLogEntry> ParseLogData(byte[] data)
        {
            var alphaLinkLogEntries = new List<IAlphaLinkLogEntry>();

            var logData = data.ToList();

            do
            {
                alphaLinkLogEntries.Add(GetLogEntry(logData));
            }
            while (logData.Count > 0);
            return alphaLinkLogEntries;
        }

        public IAlphaLinkLogEntry GetLogEntry(List<byte> logData)
        {
            return _parserDictionary.GetLogEntryParserForMessage(logData).ParseMessage(logData);
        }
    }
}

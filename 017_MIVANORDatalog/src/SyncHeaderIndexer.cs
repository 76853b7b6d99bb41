using System;
using System.Collections.Generic;

namespace MIVANOR.Datalog
{
    /// <summary>
    /// Finds records by the four-byte marker FC CF FC CF. The parse state persists across calls, so
    /// a marker split over two arrays is still found.
    /// </summary>
    public class SyncHeaderIndexer
    {
        private Func<byte, bool> _parseState;
        public SyncHeaderIndexer()
        {
            _parseState = InitialState;
        }

        /// <summary>
        /// Yields the index just past each marker, where record data starts. A failed match
        /// restarts at the next byte; a failing 0xFC after the first marker byte is re-checked as a new start.
        /// </summary>
        public IEnumerable<int> Indexes(byte[] logFile)
        {
            for (int i = 0; i < logFile.Length; i++)
            {
                if (Parse(logFile[i]))
                {
                    yield return i + 1;
                }
            }

        }

        private bool Parse(byte b)
        {
            return _parseState(b);
        }

        private bool InitialState(byte b)
        {
            if (b == 0xFC)
            {
                _parseState = SyncHeader2;
            }

            return false;
        }

        private bool SyncHeader2(byte b)
        {
            if (b == 0xCF)
            {
                _parseState = SyncHeader3;
            }
            else
            {
                _parseState = InitialState;
                InitialState(b);
            }

            return false;
        }

        private bool SyncHeader3(byte b)
        {
            if (b == 0xFC)
            {
                _parseState = SyncHeader4;
            }
            else
            {
                _parseState = InitialState;
            }

            return false;
        }

        /// <summary>
        /// Returns to the initial state after a match, so overlapping markers are not matched; a
        /// failing 0xFC is re-checked as a new start.
        /// </summary>
        private bool SyncHeader4(byte b)
        {
            _parseState = InitialState;
            return (b == 0xCF) || InitialState(b);
        }

    }
}

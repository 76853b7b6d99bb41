/*
 * Walks one block of a log byte array and yields the position, length and header of each record
 * that passes the sync, length, overrun and CRC checks. Bytes of 0x00 or 0xFF between records are
 * skipped as filler. The walk stops at the first spot that is neither filler nor a valid record.
 * LogConstants holds the two framing bytes that RecordDatabaseExtensions also writes.
 */
using System.Collections.Generic;
using Elronex.ErrorDetection;
using Elronex.Serialization;
using System.Threading;

namespace MIVANOR.Datalog
{
    public class LogConstants
    {
        public const byte PreambleValue = 165;
        public const byte PostambleValue = 90;
    }

    public class RecordIndexer
    {
        /// <summary>
        /// Header lengths must be below this, so a record is at most 4098 bytes, counting the three
        /// bytes outside the length field.
        /// </summary>
        public const int MaxLength = 4096;

        private const byte SyncStart = LogConstants.PreambleValue;
        private const byte SyncEnd = LogConstants.PostambleValue;
        
        private readonly PackedStructMarshaler<RecordHeader> _marshaler = new PackedStructMarshaler<RecordHeader>();

        private static readonly Crc16Ccitt ChecksumCalculator = new Crc16Ccitt();

        /// <summary>
        /// Lazy: records are found as the caller enumerates, and one bad header ends the block
        /// instead of searching further on.
        /// </summary>
        public IEnumerable<RecordIndex> RecordIndices(int firstRecord, byte[] logFile)
        {            
            var index = firstRecord;
            
            var headerSize = _marshaler.GetPackedSize();

            while ((index + headerSize < logFile.Length))
            {
                if (ValidEmpty(logFile, index))
                    Interlocked.Increment(ref index);
                else
                    break;
            }

            if (!RecordMatch(logFile, index))
            {
                yield break;
            }

            while (index + headerSize < logFile.Length)
            {
                var header = _marshaler.Deserialize(logFile, index, Elronex.Serialization.ByteOrder.LittleEndian);

                if (CheckLength(header) && CheckOverrun(header, index, logFile.Length) && CheckCrC(index, header, logFile))
                {
                    // The length field counts from the CRC onward, so adding three bytes (the
                    // preamble and the length field itself) gives the full record size.
                    yield return new RecordIndex
                                     {
                                         Length = header.Length + 3u,
                                         StartIndex = (uint) index,
                                         Header = header
                                     };
                    Interlocked.Add(ref index, header.Length + 3);
                }
                else
                {
                    Interlocked.Increment(ref index);
                    yield break;
                }

                while (index + headerSize < logFile.Length)
                {
                    if (ValidEmpty(logFile, index))
                        Interlocked.Increment(ref index);
                    else
                        break;
                }

                if (!RecordMatch(logFile, index))
                {
                    yield break;
                }
            }
        }

        private bool ValidEmpty(byte[] logFile, int index)
        {
            return (logFile[index] == 0x00 || logFile[index] == 0xFF);
        }

        /// <summary>
        /// Needs the postamble five bytes after the preamble and a length field that keeps the
        /// whole record inside the array. An index within five bytes of the end fails.
        /// </summary>
        private bool RecordMatch(byte[] data, int index)
        {
            if (index + 5 >= data.Length)
            {
                return false;
            }

            var bytesMatch = (data[index] == SyncStart) && (data[index + 5] == SyncEnd);
            var inRange = ((BinaryConverter.ToUInt16(data,index+1,Elronex.Serialization.ByteOrder.LittleEndian) + 3 + index) <= data.Length);

            return bytesMatch && inRange;
        }

        private bool CheckOverrun(RecordHeader header, int currentPosition, int bufferLen)
        {
            return (header.Length + currentPosition) < bufferLen;
        }

        private bool CheckLength(RecordHeader header)
        {
            return (header.Length < MaxLength);
        }

        /// <summary>
        /// Header.Length minus 2 bytes, starting at offset 5, is everything after the CRC field.
        /// Example: length 15 gives 13 bytes, covering the postamble, the type id and a 10-byte
        /// payload.
        /// </summary>
        public bool CheckCrC(int recordStart, RecordHeader header, byte[] logfile)
        {
            var crc = ChecksumCalculator.ComputeChecksum(logfile, recordStart + 5, (header.Length - 2));
            
            return (header.Crc==crc);
        }
    }
}

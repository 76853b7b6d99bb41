/*
 * Turns one session back into a byte block: a big-endian block header, then the configuration
 * frame, every periodic frame and every event frame. Each frame uses the record layout that
 * RecordIndexer and RecordProcessor read, and the type ids match those RecordProcessor dispatches
 * on.
 */
using System.IO;
using Elronex.Serialization;
using Elronex.ErrorDetection;
using System;

namespace MIVANOR.Datalog
{
    public static class RecordDatabaseExtensions
    {
        private const uint BlockHeader = 0xFCCFFCCF;
        private const ushort EventId = 222;
        private const ushort ConfigId = 86;
        private const ushort PeriodicId = 221;        

        public static MemoryStream ToBlock(this IG1DatalogSession session)
        {
            var stream = new MemoryStream();

            var headerBytes = BinaryConverter.GetBytes(BlockHeader, Elronex.Serialization.ByteOrder.BigEndian);
            stream.Write(headerBytes, 0, headerBytes.Length);

            var framedConfig = Frame(session.Config.GetBytes(), ConfigId);
            stream.Write(framedConfig, 0, framedConfig.Length);

            foreach (var periodic in session.AllPeriodics)
            {
                var frame = Frame(periodic.GetBytes(), PeriodicId);
                stream.Write(frame, 0, frame.Length);
            }

            foreach (var datalogEvent in session.AllEvents)
            {
                var frame = Frame(datalogEvent.GetBytes(), EventId);
                stream.Write(frame, 0, frame.Length);
            }

            // Rewound so the caller can read the block from its start.
            stream.Seek(0, SeekOrigin.Begin);
            return stream;
        }


        /// <summary>
        /// Layout: byte 0 preamble, bytes 1-2 length, bytes 3-4 CRC, byte 5 postamble, bytes 6-7
        /// type id, then the payload, with multi-byte fields little-endian. Example: a 10-byte
        /// payload gives an 18-byte record with length 15, and the CRC covers the 13 bytes from
        /// offset 5.
        /// </summary>
        static byte[] Frame(byte[] data, ushort typeId)
        {
            var crc = new Crc16Ccitt();

            var record = new byte[data.Length + 8];

            Buffer.BlockCopy(data, 0, record, 8, data.Length);
            Buffer.BlockCopy(BinaryConverter.GetBytes(typeId, Elronex.Serialization.ByteOrder.LittleEndian), 0, record, 6, 2);
            Buffer.BlockCopy(BinaryConverter.GetBytes((UInt16)(data.Length + 5), Elronex.Serialization.ByteOrder.LittleEndian), 0, record, 1, 2);

            Buffer.SetByte(record, 0, LogConstants.PreambleValue);
            Buffer.SetByte(record, 5, LogConstants.PostambleValue);

            Buffer.BlockCopy(BinaryConverter.GetBytes(crc.ComputeChecksum(record, 5, (record.Length - 5)), Elronex.Serialization.ByteOrder.LittleEndian), 0, record, 3, 2);

            return record;
        }
    }
}

/*
 * Builds one framed log record in the layout the parser reads, and can flip a CRC bit so that the
 * record is rejected.
 */
using System;
using Elronex.ErrorDetection;
using VarintEncodingBase;

namespace MIVANOR.Datalog.Tests
{
    /// <summary>A framed G1 log record: A5, length, CRC, 5A, type id, protobuf payload.</summary>
    internal static class G1Record
    {
        public static byte[] Frame(ushort typeId, Message message, bool badCrc = false)
        {
            var data = message.GetBytes();
            // There are 8 header bytes: A5, a two-byte length, a two-byte CRC, 5A and a two-byte
            // type id.
            var record = new byte[data.Length + 8];
            record[0] = 0xA5;
            // The length counts the CRC, 5A, the type id and the payload, which is the payload
            // plus 5. BitConverter writes in machine order, which is little-endian on x86.
            BitConverter.GetBytes((ushort) (data.Length + 5)).CopyTo(record, 1);
            record[5] = 0x5A;
            BitConverter.GetBytes(typeId).CopyTo(record, 6);
            data.CopyTo(record, 8);
            // The CRC covers the bytes from 5A through the end of the payload.
            var crc = new Crc16Ccitt().ComputeChecksum(record, 5, data.Length + 3);
            // XOR with 1 flips the lowest bit, so the stored CRC no longer matches.
            BitConverter.GetBytes((ushort) (badCrc ? crc ^ 1 : crc)).CopyTo(record, 3);
            return record;
        }
    }
}

/*
 * Uses the same framing scheme as NetworkFramer but without addresses: an 8-byte
 * PointToPointHeader with preamble 0xAACC, then the payload, with a CRC-16 patched in at offsets 4
 * and 5.
 */
using System;
using Elronex.ErrorDetection;
using Elronex.Serialization;

namespace NetworkFrames
{
    public class PointToPointFramer : IIspFramer
    {
        public const ushort PointToPointPreamble = 0xAACC;
        public const int StartCrcCalculation = 6;
        private const int HeaderSize = 8;
        private const int CrcFieldIndex = 4;

        public byte[] Frame(byte[] payload, byte command, byte ack)
        {
            var networkFrame = new byte[HeaderSize + payload.Length];

            var nh = new PointToPointHeader
                         {
                             Preamble = PointToPointPreamble,
                             Checksum = 0,
                             Length = (ushort)(payload.Length + 2),
                             Ack = ack,
                             Command = command
                         };

            Buffer.BlockCopy(marshaler.Serialize(nh, ByteOrder.LittleEndian), 0, networkFrame, 0, HeaderSize);
            Buffer.BlockCopy(payload, 0, networkFrame, HeaderSize, payload.Length);

            // The CRC covers offset 6 to the end, payload.Length + 2 bytes, matching the Length
            // field. A 3-byte payload gives an 11-byte frame with the CRC over bytes 6 to 10.
            var crc = crcCalculator.ComputeChecksum(networkFrame, StartCrcCalculation, payload.Length + 2);

            // High byte first, written over the Checksum field that was left zero when the header
            // was serialized.
            networkFrame[CrcFieldIndex + 0] = (byte)(crc >> 8);
            networkFrame[CrcFieldIndex + 1] = (byte)crc;

            return (networkFrame);
        }

        private readonly PackedStructMarshaler<PointToPointHeader> marshaler = new PackedStructMarshaler<PointToPointHeader>();
        private readonly Crc16Ccitt crcCalculator = new Crc16Ccitt();
    }
}

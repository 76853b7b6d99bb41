/*
 * Builds addressed frames. Each frame is a 12-byte header serialized little-endian from
 * NetworkHeader (preamble, addresses, checksum, length, ack, command) followed by the payload. A
 * CRC-16 is then patched into the header's checksum bytes.
 */
using System;
using Elronex.ErrorDetection;
using Elronex.Serialization;

namespace NetworkFrames
{
    public class NetworkFramer : IIspFramer
    {

        private readonly ushort sourceAddress;
        private readonly ushort destinationAddress;
        private readonly PackedStructMarshaler<NetworkHeader> marshaler = new PackedStructMarshaler<NetworkHeader>();
        private readonly Crc16Ccitt crcCalculator = new Crc16Ccitt();

        public NetworkFramer(ushort sourceAddress, ushort destinationAddress)
        {
            this.sourceAddress = sourceAddress;
            this.destinationAddress = destinationAddress;
        }

        public const ushort PointToPointPreamble = 0xAA55;
        public const int StartCrcCalculation = 10;
        private const int NetworkHeaderSize = 12;
        private const int CrcFieldIndex = 8;

        public byte[] Frame(byte[] payload, byte command, byte ack)
        {
            var networkFrame = new byte[NetworkHeaderSize + payload.Length];

            // Checksum stays zero during serialization and is overwritten below. Length counts the
            // payload plus two bytes, which is the same span the CRC covers.
            var nh = new NetworkHeader
            {
                Preamble = PointToPointPreamble,
                DestinationAddress = destinationAddress,
                SourceAddress = sourceAddress,
                Checksum = 0,
                Length = (ushort)(payload.Length + 2),
                Ack = ack,
                Command = command
            };

            Buffer.BlockCopy(marshaler.Serialize(nh, ByteOrder.LittleEndian), 0, networkFrame, 0, NetworkHeaderSize);
            Buffer.BlockCopy(payload, 0, networkFrame, NetworkHeaderSize, payload.Length);

            // The CRC runs from offset 10 to the end of the frame. A 4-byte payload gives a
            // 16-byte frame with the CRC over bytes 10 to 15.
            var crc = crcCalculator.ComputeChecksum(networkFrame, StartCrcCalculation, payload.Length + 2);

            // The CRC is stored high byte first, even though the rest of the header is
            // little-endian.
            networkFrame[CrcFieldIndex + 0] = (byte)(crc >> 8);
            networkFrame[CrcFieldIndex + 1] = (byte)crc;

            return (networkFrame);
        }
    }
}

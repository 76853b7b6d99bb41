/*
 * Builds addressed frames made of a 12-byte header followed by the payload. The header holds a
 * preamble, source and destination addresses, length, CRC, ack and command. Frame serializes the
 * header with a zero checksum and copies header and payload into one buffer. It then computes a
 * CRC-16 from the ack byte onward and patches the result into the checksum field.
 */
using System;
using Elronex.ErrorDetection;
using Elronex.Serialization;

namespace NetworkFrames
{
    public class NetworkFramer : IIspFramer
    {
        public const ushort PointToPointPreamble = 0xAA55;
        /// <summary>
        /// This is the offset of the Ack byte, so the CRC covers Ack, Command and the payload, the
        /// same span the Length field counts.
        /// </summary>
        public const int StartCrcCalculation = 10;

        private const int NetworkHeaderSize = 12;
        private const int CrcFieldIndex = 8;

        private readonly ushort sourceAddress;
        private readonly ushort destinationAddress;

        private readonly PackedStructMarshaler<NetworkHeader> marshaler = new PackedStructMarshaler<NetworkHeader>();
        private readonly Crc16Ccitt crcCalculator = new Crc16Ccitt();

        public NetworkFramer(ushort sourceAddress, ushort destinationAddress)
        {
            this.sourceAddress = sourceAddress;
            this.destinationAddress = destinationAddress;
        }

        public byte[] Frame(byte[] payload, byte command, byte ack)
        {
            var outputBuffer = new byte[NetworkHeaderSize + payload.Length];

            var header = new NetworkHeader
                         {
                             Preamble = PointToPointPreamble,
                             DestinationAddress = this.destinationAddress,
                             SourceAddress = this.sourceAddress,
                             Checksum = 0,
                             Length = (ushort) (payload.Length + 2),
                             Ack = ack,
                             Command = command,
                         };

            var headerArray = this.marshaler.Serialize(header, ByteOrder.LittleEndian);
            Buffer.BlockCopy(headerArray, 0, outputBuffer, 0, NetworkHeaderSize);
            Buffer.BlockCopy(payload, 0, outputBuffer, NetworkHeaderSize, payload.Length);

            // For a 3-byte payload the buffer is 15 bytes, Length is 5 and the CRC spans bytes 10
            // to 14. The checksum is stored high byte first, unlike the little-endian header
            // fields.
            var checksum = this.crcCalculator.ComputeChecksum(outputBuffer, StartCrcCalculation, payload.Length + 2);
            outputBuffer[CrcFieldIndex] = (byte) (checksum >> 8);
            outputBuffer[CrcFieldIndex + 1] = (byte) checksum;

            return outputBuffer;
        }
    }   
}

/*
 * Builds point-to-point frames without addresses: an 8-byte header of preamble, length, CRC, ack
 * and command, then the payload. Assembly matches the addressed framer, with a shorter header, a
 * different preamble and shifted offsets.
 */
using Elronex.ErrorDetection;
using Elronex.Serialization;

namespace NetworkFrames
{
    public class PointToPointFramer : IIspFramer
    {
        public const ushort PointToPointPreamble = 0xAACC;
        /// <summary>
        /// Ack sits at offset 6, so the CRC covers Ack, Command and the payload, the same span that
        /// Length counts.
        /// </summary>
        public const int StartCrcCalculation = 6;

        private const int HeaderSize = 8;
        private const int CrcFieldIndex = 4;

        private readonly PackedStructMarshaler<PointToPointHeader> marshaler =
            new PackedStructMarshaler<PointToPointHeader>();

        private readonly Crc16Ccitt crcCalculator = new Crc16Ccitt();

        public byte[] Frame(byte[] payload, byte command, byte ack)
        {
            var outputBuffer = new byte[HeaderSize + payload.Length];

            var header = new PointToPointHeader
                         {
                             Preamble = PointToPointPreamble,
                             Checksum = 0,
                             Length = (ushort) (payload.Length + 2),
                             Ack = ack,
                             Command = command,
                         };

            var headerArray = this.marshaler.Serialize(header, ByteOrder.LittleEndian);

            System.Buffer.BlockCopy(headerArray, 0, outputBuffer, 0, HeaderSize);
            System.Buffer.BlockCopy(payload, 0, outputBuffer, HeaderSize, payload.Length);

            // An empty payload gives an 8-byte frame with Length 2 and a CRC over just Ack and
            // Command. The CRC goes high byte first into offsets 4 and 5.
            var checksum = this.crcCalculator.ComputeChecksum(outputBuffer, StartCrcCalculation, payload.Length + 2);
            outputBuffer[CrcFieldIndex] = (byte) (checksum >> 8);
            outputBuffer[CrcFieldIndex + 1] = (byte) checksum;

            return outputBuffer;
        }
    }
}

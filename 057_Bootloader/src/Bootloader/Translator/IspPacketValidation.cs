/*
 * Checks a received ISP frame against a layout given as field offsets, collecting every problem
 * found into a text report rather than stopping at the first. Each translator builds one instance
 * with its own offsets and calls AnalyzePacket through IspProtocol.ValidatePacket. That method
 * either throws the report inside a PacketValidationException or returns the flag. The length and
 * CRC checks share one rule: both count from the ISP start index to the end of the frame.
 */
using System;
using System.Linq;
using System.Text;
using Elronex.ErrorDetection;

namespace Bootloader.Translator
{
    internal class IspPacketValidation : IspProtocol
    {
        private readonly int _minimumSize;
        private readonly ushort _preamble;
        private readonly int _ispStartIndex;
        private readonly int _lengthOverhead;
        private readonly int _preambleIndex;
        private readonly int _lengthIndex;
        private readonly int _crcIndex;
        private readonly int _ackIndex;
        private readonly int _cmdIndex;

        /// <summary>
        /// Each index is a byte offset into the frame; a two-byte field occupies the index and the
        /// byte after it.
        /// </summary>
        internal IspPacketValidation(ushort preamble, int minimumSize, int ispStartIndex, int lengthOverhead, int preambleIndex, int lengthIndex, int crcIndex, int ackIndex, int cmdIndex)
        {
            _preamble = preamble;
            _minimumSize = minimumSize;
            _ispStartIndex = ispStartIndex;
            _lengthOverhead = lengthOverhead;
            _preambleIndex = preambleIndex;
            _lengthIndex = lengthIndex;
            _crcIndex = crcIndex;
            _ackIndex = ackIndex;
            _cmdIndex = cmdIndex;
        }

        /// <summary>
        /// Returns the validity flag and the report. The size check returns at once because the
        /// header reads after it would index past the end of a short array; each later check adds a
        /// line and carries on.
        /// </summary>
        internal Tuple<bool, StringBuilder> AnalyzePacket(byte[] message)
        {
            var valid = true;
            var problemReport = new StringBuilder();
            try
            {
                if (!IsMinimumPacketSize(message))
                {
                    var err = String.Format("Packet smaller than minimum header size (length begins count after length field). Expected {0}, Received {1}", _minimumSize, message.Length);
                    problemReport.AppendLine(err);
                    return new Tuple<bool, StringBuilder>(false, problemReport);
                }

                var headerPreamble = GetUShortField(_preambleIndex, message);
                if (!IsValidPreamble(headerPreamble))
                {
                    valid = false;
                    var err = String.Format("Invalid preamble. Expected 0x{0:X4}, Received 0x{1:X4}", _preamble,
                        headerPreamble);
                    problemReport.AppendLine(err);
                }

                var headerAck = GetByteField(_ackIndex, message);
                if (!IsAckInRange(headerAck))
                {
                    valid = false;
                    var validAcks = String.Join(", ", Enum.GetValues(typeof(IspAck)).Cast<byte>().Select(v =>String.Format("0x{0:X2}", v)));
                    var err = String.Format("Ack out of range. Range [{0}], Received 0x{1:X2}", validAcks, headerAck);
                    problemReport.AppendLine(err);
                }

                var headerCommand = GetByteField(_cmdIndex, message);
                if (!IsCmdInRange(headerCommand))
                {
                    valid = false;
                    var validCommands = String.Join(", ", Enum.GetValues(typeof(IspCommand)).Cast<byte>().Select(v => String.Format("0x{0:X2}", v)));
                    var err = String.Format("Cmd out of range. Range [{0}], Received 0x{1:X2}", validCommands, headerCommand);
                    problemReport.AppendLine(err);
                }

                // With the point-to-point layout (overhead 6), a 20-byte frame needs header length
                // 14. Length 10 counts as too big, length 16 as too short, and only 14 goes on to
                // the CRC check.
                var headerLength = GetUShortField(_lengthIndex, message);
                if (IsPacketTooBig(headerLength, message.Length))
                {
                    valid = false;
                    var err = String.Format("Length < Message Size (overrun) (length begins count after crc field). Length {0}, Received {1}", message.Length, headerLength);
                    problemReport.AppendLine(err);
                }
                else if (IsPacketTooShort(headerLength, message.Length))
                {
                    valid = false;
                    var err = String.Format("Length > Message Size (truncation) (length begins count after crc field). Length {0}, Received {1}", message.Length, headerLength);
                    problemReport.AppendLine(err);
                }
                else
                {
                    // The CRC is checked only when the length matches. The range it covers starts
                    // at the ISP start index and runs for headerLength bytes, so it ends exactly
                    // at the last byte of the frame.
                    var headerChecksum = GetUShortField(_crcIndex, message);
                    if (!IsValidCrc(headerLength, headerChecksum, message))
                    {
                        valid = false;
                        var calculatedCheckSum = CalculateCrc(message, _ispStartIndex, headerLength);
                        var err = String.Format("Invalid checksum (checksum begins calculation after checksum field). Expected 0x{0:X2}, Received 0x{1:X2}", calculatedCheckSum, headerChecksum);
                        problemReport.AppendLine(err);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception thrown while reading fields, such as an index past the end, marks
                // the frame invalid and adds its message to the report instead of propagating.
                valid = false;
                var err = String.Format("Exception during analysis. {0}", ex.Message);
                problemReport.AppendLine(err);
            }
            return new Tuple<bool, StringBuilder>(valid, problemReport);
        }

        /// <summary>
        /// Reads the high byte first: bytes 0x12 then 0x34 give 0x1234.
        /// </summary>
        private static ushort GetUShortField(int index, byte[] buffer)
        {
            return (ushort) (buffer[index] << 8 | buffer[index + 1]);
        }

        private static byte GetByteField(int index, byte[] buffer)
        {
            return buffer[index];
        }

        /// <summary>
        /// True when the header length is larger than the number of bytes present after the
        /// overhead.
        /// </summary>
        public bool IsPacketTooShort(ushort headerLength, int totalMsgSize)
        {
            return headerLength > (totalMsgSize - _lengthOverhead);
        }
        /// <summary>
        /// True when the header length is smaller than the number of bytes present after the
        /// overhead, meaning extra bytes follow.
        /// </summary>
        public bool IsPacketTooBig(ushort headerLength, int totalMsgSize)
        {
            return headerLength < (totalMsgSize - _lengthOverhead);
        }
        public bool IsMinimumPacketSize(byte[] message)
        {
            return message.Length >= _minimumSize;
        }
        public bool IsValidPreamble(ushort headerPreamble)
        {
            return headerPreamble == _preamble;
        }
        public bool IsValidCrc(ushort headerLength, ushort headerChecksum, byte[] message)
        {
            return CalculateCrc(message, _ispStartIndex, headerLength) == headerChecksum;
        }
        /// <summary>
        /// Only the exact byte values listed in IspAck pass; for example 0xA5, between TargetAck
        /// and TargetNackGeneral, fails.
        /// </summary>
        public bool IsAckInRange(byte headerAck)
        {
            return Enum.IsDefined(typeof (IspAck), headerAck);
        }
        public bool IsCmdInRange(byte headerCommand)
        {
            return Enum.IsDefined(typeof (IspCommand), headerCommand);
        }
    }
}

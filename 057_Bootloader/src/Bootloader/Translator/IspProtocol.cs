/*
 * Shared base for the translators and the packet validator. It holds the ISP ack and command byte
 * values, a CRC-16-CCITT helper, and the step that turns a validation report into a return value
 * or an exception.
 */
using Elronex.ErrorDetection;

namespace Bootloader.Translator
{
    internal class IspProtocol
    {
        /// <summary>
        /// Each translator and validator object gets its own calculator.
        /// </summary>
        private readonly Crc16Ccitt _crcCalculator = new Crc16Ccitt();

        internal enum IspAck : byte
        {
            ProgrammerFirstAttempt = 0x00,
            ProgrammerRetry = 0x01,
            TargetAck = 0xA0,
            TargetNackGeneral = 0xAA,
            TargetNackBacCrc = 0xAB,
            TargetNackBadCommand = 0xAC,
            TargetNackBadAddress = 0xAD,
            TargetNackBadData = 0xAE,
            TargetNackHardwareError = 0xAF,
        }

        internal enum IspCommand : byte
        {
            WakeCommand = 0x11,
            InfoCommand = 0x12,
            EraseCommand = 0x13,
            WriteCommand = 0x14,
            CheckCommand = 0x15,
            EndCommand = 0x16,
        }

        protected ushort CalculateCrc(byte[] message, int startIndex, int length)
        {
            return _crcCalculator.ComputeChecksum(message, startIndex, length);
        }

        /// <summary>
        /// Runs the analysis once. With throwException set, an invalid frame raises a
        /// PacketValidationException carrying the frame and the report; otherwise the flag is
        /// returned.
        /// </summary>
        protected bool ValidatePacket(byte[] message, bool throwException, IspPacketValidation validater)
        {
            var results = validater.AnalyzePacket(message);
            if (results.Item1 == false && throwException)
            {
                throw new PacketValidationException(message, results.Item2);
            }
            return results.Item1;
        }
    }
}

/*
 * Translator for the point-to-point frame layout. It decodes replies from the ack byte at index 6
 * and validates frames with an IspPacketValidation built from the constants below.
 */
namespace Bootloader.Translator
{
    internal class PointToPointNetworkTranslator : NetworkTranslator, ITranslator
    {
        #region init 1st

        private readonly IspPacketValidation _validater;

        /// <summary>
        /// Layout: preamble in bytes 0-1, length in 2-3, CRC in 4-5, ack at 6 and command at 7. A
        /// 12-byte frame should carry length 6, with the CRC over bytes 6 to 11.
        /// </summary>
        private const ushort Preamble = 0xAACC;
        private const int PreambleIndex = 0;
        private const int LengthIndex = 2;
        private const int CrcIndex = 4;
        private const int AckIndex = 6;
        private const int IspStartIndex = 6;
        private const int CommandIndex = 7;
        private const int MinPacketSize = 8;
        private const int LengthOverhead = 6;

        #endregion init 1st

        internal PointToPointNetworkTranslator()
        {
            _validater = new IspPacketValidation(Preamble, MinPacketSize, IspStartIndex, LengthOverhead, PreambleIndex, LengthIndex, CrcIndex, AckIndex, CommandIndex);
        }

        public object Translate(byte[] message)
        {
            return Translate(message, IspStartIndex, CommandIndex, Elronex.Serialization.ByteOrder.LittleEndian); 
        }

        public bool ValidatePacket(byte[] message, bool throwException)
        {
            return this.ValidatePacket(message, throwException, _validater);
        }
    }
}

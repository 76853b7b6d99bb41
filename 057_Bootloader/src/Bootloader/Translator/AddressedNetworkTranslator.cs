/*
 * Translator for the addressed frame layout. It decodes replies through NetworkTranslator with
 * data starting at the ack byte (index 10), and validates frames through an IspPacketValidation
 * built from the constants below.
 */
namespace Bootloader.Translator
{
    internal class AddressedNetworkTranslator : NetworkTranslator, ITranslator
    {
        #region init 1st

        private readonly IspPacketValidation _validater;

        /// <summary>
        /// Layout: preamble in bytes 0-1, length in 6-7, CRC in 8-9, ack at 10 and command at 11.
        /// Length and CRC count from index 10, so a 30-byte frame should carry length 20.
        /// </summary>
        private const ushort Preamble = 0xAA55;
        private const int PreambleIndex = 0;
        private const int LengthIndex = 6;
        private const int CrcIndex = 8;
        private const int AckIndex = 10;
        private const int IspStartIndex = 10;
        private const int CommandIndex = 11;
        private const int MinPacketSize = 11;
        private const int LengthOverhead = 10;

        #endregion init 1st

        public AddressedNetworkTranslator()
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

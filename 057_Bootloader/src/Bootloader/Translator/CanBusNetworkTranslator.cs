/*
 * Translator for CAN payloads, which carry no header: the ack byte is at index 0 and the command
 * at index 1, and ValidatePacket accepts every message.
 */
namespace Bootloader.Translator
{
    internal class CanBusNetworkTranslator : NetworkTranslator, ITranslator
    {
        private const int DataStartIndex = 0;
        private const int CommandFieldIndex = 1;

        public object Translate(byte[] message)
        {
            return Translate(message, DataStartIndex, CommandFieldIndex, Elronex.Serialization.ByteOrder.LittleEndian);
        }

        public bool ValidatePacket(byte[] message, bool throwException)
        {
            //CAN should verify itself.
            return true;
        }
    }
}

/*
 * Message observer whose Notify ignores every message it receives.
 */
using Elronex.NetworkProtocols;
using Elronex.Serialization;

namespace Bootloader.WireTypes
{
    public class BootloaderMessageObserver : IMessageObserver
    {
        public void Notify(byte[] message)
        {
        }
    }
}

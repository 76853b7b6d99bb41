/*
 * Bluetooth stream for one fixed protocol. Received bytes are fed one at a time to the network
 * protocol parser, which reports complete messages back through Notify. Outgoing commands are
 * turned into bytes by the ISP framer.
 */
using BluetoothProfileDevice;
using Bootloader.Translator;
using ApplicationLayer;
using Elronex.MessageHandling;
using Elronex.Logging;
using Elronex.NetworkProtocols;
using NetworkFrames;

namespace Bootloader
{
    public class BluetoothCommunicationStream : BluetoothCommunicationStreamBase, IMessageObserver
    {
        private readonly INetworkProtocol networkProtocol;
        private readonly IIspFramer framer;

        public BluetoothCommunicationStream(IBluetoothDevice bluetoothDevice, INetworkProtocol networkProtocol, ITranslator translator, IIspFramer framer, int retries, int wakeTimeout, int timeout, string pinCode, ILogger logger) : base(bluetoothDevice, translator, retries, wakeTimeout, timeout, pinCode, logger)
        {
            this.networkProtocol = networkProtocol;
            this.framer = framer;

            // Registering as observer is what lets parsed messages reach Notify and so wake a
            // pending Read.
            networkProtocol.SetObserver(this);
        }

        protected override void OnDataRecieved(byte[] data)
        {
            foreach (byte b in data)
            {
                networkProtocol.Parse(b);
            }
        }

        protected override byte[] FrameCommand(Command command)
        {
            return framer.Frame(command.CommandData, command.CommandId, command.Acknowledgement);
        }
    }
}

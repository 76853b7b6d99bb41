/*
 * Bluetooth stream whose framer, network protocol and translator can be swapped at run time
 * through SetNetworkLayer, so one connection can be switched between protocol stacks.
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
    public class MultiDeviceBluetoothCommunicationStream : BluetoothCommunicationStreamBase, IMessageObserver, MessageHandling.ISwitchableNetworkLayer
    {
        /// <summary>
        /// This stays null until SetNetworkLayer is called; data received before then fails in
        /// OnDataRecieved and is logged and dropped by the base class.
        /// </summary>
        INetworkProtocol networkProtocol = null;
        IIspFramer framer;
        public MultiDeviceBluetoothCommunicationStream(IBluetoothDevice bluetoothDevice, ITranslator translator, int retries, int wakeTimeout, int timeout, string pinCode, ILogger logger) : base(bluetoothDevice, translator, retries, wakeTimeout, timeout, pinCode, logger)
        {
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

        public void SetNetworkLayer(IIspFramer newFramer, INetworkProtocol newProtocol, ITranslator newTranslator)
        {
            // Detaching the old protocol keeps it from calling Notify after the switch. All three
            // parts are replaced together so that framing, parsing and translation match.
            if (networkProtocol != null)
            {
                networkProtocol.SetObserver(null);
            }
            
            framer = newFramer;
            networkProtocol = newProtocol;
            Translator = newTranslator;
            
            networkProtocol.SetObserver(this);
        }
    }
}

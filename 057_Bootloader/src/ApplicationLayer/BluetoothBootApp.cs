/*
 * Runs a firmware update over a Bluetooth RFCOMM link. The constructor only stores settings.
 * StartBootProc builds the device, communication stream and port from them, hands the port to a
 * thread-pool worker that runs the inherited DoBootload, and returns the base WaitHandle at once.
 * The base must already hold its protocol template through SetConstraints, because DoBootload
 * executes it.
 */
using System;
using System.Threading;
using Bootloader;
using Bootloader.Translator;
using InTheHand.Net;
using Elronex.Logging;
using Elronex.MessageHandling;
using Elronex.NetworkProtocols;

namespace ApplicationLayer
{
    public class BluetoothBootApp : BootApp
    {
        private readonly ulong bluetoothAddress;
        private readonly INetworkProtocol protocol;
        private readonly ITranslator translator;
        private readonly string pairingKey;
        private readonly NetworkFrames.IIspFramer framer;
        private readonly int timeout;
        private readonly int waketimeout;
        private readonly int retries;

        public BluetoothBootApp(ulong bluetoothAddress, INetworkProtocol protocol, ITranslator translator, int retries,
                                int timeout, int waketimeout, string pairingKey, NetworkFrames.IIspFramer framer, ILogger logger)
            : base(logger)
        {
            this.bluetoothAddress = bluetoothAddress;
            this.protocol = protocol;
            this.translator = translator;
            this.retries = retries;
            this.pairingKey = pairingKey;
            this.framer = framer;
            this.Logger = logger;
            this.timeout = timeout;
            this.waketimeout = waketimeout;
        }

        /// <summary>
        /// Thread-pool callback: a state that is not an IPort is ignored; otherwise the inherited
        /// DoBootload runs on the worker thread.
        /// </summary>
        private void BootloadForwarder(object state)
        {
            var port = state as IPort;
            if (port == null)
            {
                return;
            }
            DoBootload(port);
        }

        public override ManualResetEvent StartBootProc()
        {
            // BitConverter.GetBytes turns the 64-bit address into eight bytes in the host's byte
            // order. The stream takes waketimeout before timeout, the reverse of this class's
            // constructor.
            var p = new GenericPort(
                new Bootloader.BluetoothCommunicationStream(
                    new BluetoothProfileDevice.RfcommBluetoothDevice(
                        BitConverter.GetBytes(bluetoothAddress),
                        Logger),
                    protocol,
                    translator,
                    framer,
                    retries,
                    waketimeout,
                    timeout,
                    pairingKey,
                    Logger));

            ThreadPool.QueueUserWorkItem(BootloadForwarder, p);
            return WaitHandle;
        }
    }
}

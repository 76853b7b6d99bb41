/*
 * Starts a boot or query run over Bluetooth RFCOMM for several targets. StartBootProc builds an
 * RFCOMM device from the stored address, wraps it in a multi-device communication stream and a
 * SwitchableNetworkingPort, and queues BootloadForwarder on the thread pool. BootloadForwarder
 * runs DoBootload on that port. If QueryCompleted is set, it then reports whether Results equals
 * Passed. StartBootProc returns WaitHandle at once.
 */
using System;
using Bootloader;
using Bootloader.Translator;
using Elronex.Logging;
using Elronex.MessageHandling;
using Elronex.NetworkProtocols;
using NetworkFrames;

namespace ApplicationLayer
{
    public class MulitpleBluetoothBootApp : MultipleBootApp
    {
        private readonly ulong bluetoothAddress;
        private readonly string pairingKey;
        private readonly int timeout;
        private readonly int waketimeout;
        private readonly int retries;
        /// <summary>
        /// This optional callback is assigned after construction; when it is null,
        /// BootloadForwarder skips the report.
        /// </summary>
        internal Action<bool> QueryCompleted;

        public MulitpleBluetoothBootApp(ulong bluetoothAddress, int retries, int timeout,
            int waketimeout, string pairingKey, ILogger logger)
            : base(logger)
        {
            this.bluetoothAddress = bluetoothAddress;
            this.retries = retries;
            this.pairingKey = pairingKey;

            Logger = logger;
            this.timeout = timeout;
            this.waketimeout = waketimeout;
        }

        private void BootloadForwarder(object state)
        {
            IPort port = state as IPort;
            // Only an IPort state can be bootloaded; any other state, including null, returns
            // without running DoBootload or calling QueryCompleted.
            if (port == null)
            {
                return;
            }
            
            DoBootload(port);

            if (QueryCompleted != null)
            {
                QueryCompleted(this.Results == BootApp.BootResults.Passed);
            }
        }

        public override System.Threading.ManualResetEvent StartBootProc()
        {
            // BitConverter.GetBytes turns the 64-bit address into 8 bytes in the machine's byte
            // order.
            var device = new BluetoothProfileDevice.RfcommBluetoothDevice(BitConverter.GetBytes(bluetoothAddress),
                this.Logger);
            var session = new SwitchableNetworkingPort(new MultiDeviceBluetoothCommunicationStream(
                device, null, this.retries, this.waketimeout, this.timeout, this.pairingKey, this.Logger));

            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(BootloadForwarder), session);

            return WaitHandle;
        }
    }
}

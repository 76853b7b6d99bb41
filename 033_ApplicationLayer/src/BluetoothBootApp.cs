/*
 * Runs a firmware update over a Bluetooth RFCOMM link. The constructor only stores the settings.
 * StartBootProc builds the device, the communication stream and a session, then hands the session
 * to the inherited DoBootload on a thread-pool thread. The caller waits on the returned handle,
 * which the base class sets once the session is closed.
 */
using System;
using System.Threading;
using Bootloader;
using Bootloader.Translator;
using BluetoothProfileDevice;
using ISP;
using Elronex.Logging;
using Elronex.NetworkProtocols;
using NetworkFrames;
using SessionLayer;

namespace ApplicationLayer
{
    public class BluetoothBootApp : BootApp
    {
        private readonly ulong bluetoothAddress;
        private readonly INetworkProtocol protocol;
        private readonly ITranslator translator;
        private readonly string pairingKey;
        private readonly IIspFramer framer;
        private readonly ILogger logger;
	    private readonly int timeout;

	    public BluetoothBootApp(ulong bluetoothAddress, INetworkProtocol protocol, ITranslator translator, int timeout, string pairingKey, IIspFramer framer, ILogger logger)
	    {
		    this.bluetoothAddress = bluetoothAddress;
		    this.protocol = protocol;
		    this.translator = translator;
		    this.pairingKey = pairingKey;
		    this.framer = framer;
		    this.logger = logger;
		    this.timeout = timeout;
	    }

	    /// <summary>
	    /// Thread-pool callback. Any state that is not an ISession is ignored, and then nothing
	    /// sets the handle for this run.
	    /// </summary>
	    private void BootloadForwarder(object state)
        {
            var args = state as ISession;
            if(args == null)
                return;
            DoBootload(args);
	    }

	    public override ManualResetEvent StartBootProc()
	    {
		    // BitConverter turns the 64-bit address into its eight bytes in the machine's byte
		    // order.
		    var device = new RfcommBluetoothDevice(BitConverter.GetBytes(bluetoothAddress));
		    var comStream = new BluetoothCommunicationStream(device, protocol, translator, framer, timeout, pairingKey, logger);
		    var session = new GenericSession(comStream);

		    // Returns at once while the update runs in the background. An exception from building
		    // the device or stream above reaches the caller, and no work is queued.
		    ThreadPool.QueueUserWorkItem(BootloadForwarder, session);
		    return WaitHandle;
	    }
    }
}

/*
 * Runs a firmware update over a CAN bus through a UsbCan device. The constructor stores the bus
 * settings chosen by BootAppConfigurator. StartBootProc creates the device, port and communication
 * stream, wraps them in a session and queues the inherited DoBootload on the thread pool. The
 * returned handle is the base class's WaitHandle, which is set after the session closes.
 */
using System.Threading;
using Bootloader;
using Bootloader.Translator;
using Elronex.Bus.Can;
using Elronex.Bus.Can.CANDevices;
using Elronex.Logging;
using Elronex.NetworkProtocols;
using ISP;
using SessionLayer;

namespace ApplicationLayer
{
    public class CanBootApp : BootApp
    {
        private readonly ITranslator translator;
        private readonly INetworkProtocol networkProtocol;
        private readonly int timeout;
        private readonly int wakeTimeout;
        private readonly byte destination;
        private readonly FramesType framesType;
        private readonly Baudrates baudrate;
        private readonly ILogger logger;

        public CanBootApp(ITranslator translator, INetworkProtocol networkProtocol, int timeout, int wakeTimeout, byte destination,FramesType framesType, Baudrates baudrate, ILogger logger)
        {
            this.translator = translator;
            this.timeout = timeout;
            this.wakeTimeout = wakeTimeout;
            this.destination = destination;
            this.framesType = framesType;
            this.baudrate = baudrate;
            this.logger = logger;
            this.networkProtocol = networkProtocol;
        }

        /// <summary>
        /// Thread-pool callback. Any state that is not an ISession is ignored, and then the handle
        /// is not set for this run.
        /// </summary>
        private void BootloadForwarder(object state)
        {
            var args = state as ISession;
            if (args == null)
                return;
            DoBootload(args);
        }

        public override ManualResetEvent StartBootProc()
        {
            // Every run of this stream uses the same fixed priority.
            const Priority priority = Priority.Priority6;
            var canDevice = new UsbCan();
            var canPort = new CanPort(canDevice, baudrate, framesType, logger);

            // wakeTimeout goes to the stream alongside the normal timeout. destination is the byte
            // address chosen by the configurator, 0x02 when the manifest has no CAN settings.
            var comStream = new CanBusCommunicationStream(canPort, networkProtocol, translator, timeout, wakeTimeout, destination, priority, logger);
            var session = new GenericSession(comStream);
            // Returns at once. Failures while building the device, port or stream above reach the
            // caller before anything is queued.
            ThreadPool.QueueUserWorkItem(BootloadForwarder, session);
            return WaitHandle;
        }
    }
}

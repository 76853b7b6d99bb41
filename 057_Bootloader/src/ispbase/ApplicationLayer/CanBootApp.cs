/*
 * Runs a firmware update over a CAN bus through a USB CAN adapter. StartBootProc wraps the adapter
 * in a CanPort at the stored baud rate and frame type and builds a low-priority communication
 * stream addressed to the destination byte. It then queues the inherited DoBootload on the thread
 * pool and returns the base WaitHandle at once. SetConstraints must come first because DoBootload
 * executes the template.
 */
using System.Threading;
using ApplicationLayer;
using Bootloader;
using Bootloader.Translator;
using Elronex.Bus.Can;
using Elronex.Bus.Can.CANDevices;
using Elronex.Logging;
using Elronex.MessageHandling;
using Elronex.NetworkProtocols;


namespace ispbase.ApplicationLayer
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

        public CanBootApp(ITranslator translator, INetworkProtocol networkProtocol, int timeout, int wakeTimeout, byte destination, FramesType framesType, Baudrates baudrate, ILogger logger)
            : base(logger)
        {
            this.translator = translator;
            this.timeout = timeout;
            this.wakeTimeout = wakeTimeout;
            this.destination = destination;
            this.framesType = framesType;
            this.baudrate = baudrate;
            this.networkProtocol = networkProtocol;
        }

        /// <summary>
        /// Thread-pool callback; a state that is not an IPort is ignored.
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
            // A new adapter and port are built on each call, and the stream takes timeout before
            // wakeTimeout.
            var p = new GenericPort(
                new CanBusCommunicationStream(
                        new CanPort(new UsbCan(), baudrate, framesType, Logger),
                        networkProtocol,
                        translator,
                        timeout,
                        wakeTimeout,
                        destination,
                        Priority.Priority_Low,
                        Logger
                    )
                );

            ThreadPool.QueueUserWorkItem(BootloadForwarder, p);
            return WaitHandle;
        }
    }
}

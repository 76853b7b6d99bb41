/*
 * Runs a bootload over a serial port. StartBootProc builds the port from the stored settings,
 * wraps it in a communication stream with the protocol, translator and framer, and runs DoBootload
 * on a thread-pool thread.
 */
using System.IO.Ports;
using System.Threading;
using Bootloader;
using Bootloader.Translator;
using Elronex.Logging;
using Elronex.MessageHandling;
using Elronex.NetworkProtocols;
using NetworkFrames;

namespace ApplicationLayer
{
    public class SerialBootApp : BootApp
    {
        private readonly string comPort;
        private readonly int baudRate;
        private readonly StopBits stopBits;
        private readonly int dataBits;
        private readonly Parity parity;
        private readonly ITranslator translator;
        private readonly INetworkProtocol networkProtocol;
        private readonly int timeout;
        private readonly IIspFramer framer;
        /// <summary>
        /// Passed unchanged to SerialPortCommunicationStream together with the other stored
        /// settings.
        /// </summary>
        private readonly bool validatePackets;

        public SerialBootApp(string comPort, int baudRate, StopBits stopBits, int dataBits, Parity parity,
            ITranslator translator, INetworkProtocol networkProtocol, int timeout, IIspFramer framer, ILogger logger,
            bool validatePackets)
            : base(logger)
        {
            this.comPort = comPort;
            this.baudRate = baudRate;
            this.stopBits = stopBits;
            this.dataBits = dataBits;
            this.parity = parity;
            this.translator = translator;
            this.networkProtocol = networkProtocol;
            this.timeout = timeout;
            this.framer = framer;
            this.validatePackets = validatePackets;
        }

        private void BootloadForwarder(object state)
        {
            var port = state as IPort;
            // A state that is not an IPort is ignored, so nothing runs and nothing is reported.
            if (port == null) return;
            DoBootload(port);
        }

        public override ManualResetEvent StartBootProc()
        {
            // The SerialPort is configured here but not opened.
            var port = new SerialPort(comPort) { DataBits = dataBits, BaudRate = baudRate, Parity = parity, StopBits = stopBits };
            var stream = new SerialPortCommunicationStream(port, networkProtocol, translator, framer, timeout, Logger, validatePackets);
            ThreadPool.QueueUserWorkItem(BootloadForwarder, new GenericPort(stream));
            // Returns at once with the base WaitHandle while the bootload continues on the pool
            // thread.
            return WaitHandle;
        }
    }
}

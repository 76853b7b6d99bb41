/*
 * Sets up a bootload run over a serial port. The constructor stores the port settings, the stream
 * collaborators and the timeout. SetConstraints stores a communication template built from the
 * standard sequence. StartBootProc builds a SerialPort from the stored settings and wraps it in a
 * SerialPortCommunicationStream and a GenericSession. It then queues DoBootload on the thread pool
 * and returns the inherited WaitHandle without waiting.
 */
using SessionLayer;
using Bootloader.WireTypes;
using Bootloader;
using Elronex.MessageHandling;
using NetworkFrames;
using Elronex.Logging;
using Elronex.NetworkProtocols;
using Bootloader.Translator;
using System.Threading;
using System.IO.Ports;
namespace ApplicationLayer
{
	public class SerialBootApp:BootApp
	{
		
		/// <summary>
		/// Given to the SerialPort constructor unchanged; this class does not check it.
		/// </summary>
		private readonly string comPort;
        private readonly int baudRate;
        private readonly StopBits stopBits;
        private readonly int dataBits;
        private readonly Parity parity;
        private readonly ITranslator translator;
        private readonly INetworkProtocol networkProtocol;
        private readonly int timeout;
        private readonly IIspFramer framer;
        private readonly ILogger logger;

        public SerialBootApp(string comPort, int baudRate, StopBits stopBits, int dataBits, Parity parity, ITranslator translator, INetworkProtocol networkProtocol, int timeout, IIspFramer framer, ILogger logger)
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
            this.logger = logger;
        }

        /// <summary>
        /// The thread-pool state is untyped, so a non-ISession state makes this callback return
        /// without bootloading.
        /// </summary>
        private void BootloadForwarder(object state)
        {
            ISession session = state as ISession;
            if (session == null) return;
            DoBootload(session);
        }

        public override void SetConstraints(TargetVersion targetVersion, ApplicationVersion applicationVersion, FirmwareStream firmwareStream, int retryLimit, bool relaxed)
        {
            // Each call overwrites the stored template from
            // StandardTemplateFactory.StandardSequence with these five arguments.
            CommunicationTemplate = new CommunicationTemplate(StandardTemplateFactory.StandardSequence(targetVersion, applicationVersion, firmwareStream, retryLimit, relaxed));
        }

        public override ManualResetEvent StartBootProc()
        {
            // The data bits, baud rate, parity and stop bits are applied through an object
            // initializer; this method does not open the port.
            SerialPort port = new SerialPort(comPort) { DataBits = dataBits, BaudRate = baudRate, Parity = parity, StopBits = stopBits };
            SerialPortCommunicationStream stream = new SerialPortCommunicationStream(port, networkProtocol, translator, framer, timeout, logger);
            GenericSession session = new GenericSession(stream);
            // The bootload runs on a pool thread, so the WaitHandle returned next is handed back
            // before DoBootload finishes.
            ThreadPool.QueueUserWorkItem(BootloadForwarder, session);
            return WaitHandle;

        }

		
	}
}

/*
 * Sets up a bootload run over an IrDA link. SetConstraints stores a communication template built
 * from the standard sequence. StartBootProc opens an IR adapter and sets its baud rate, then wraps
 * it in an IrDACommunicationStream and a GenericSession. It hands the session to a thread-pool
 * worker that calls the inherited DoBootload. StartBootProc returns the inherited WaitHandle as
 * soon as the work is queued, without waiting for the bootload.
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
using Elronex.IrDA;
namespace ApplicationLayer
{
    public class IrDABootApp : BootApp
    {
        /// <summary>
        /// Null or empty makes StartBootProc use the parameterless IrAdapter.New() instead of
        /// opening a named port.
        /// </summary>
        private readonly string portName;
        private readonly int baudRate;   
        private readonly ITranslator translator;
        private readonly INetworkProtocol networkProtocol;
        private readonly int timeout;
        private readonly IIspFramer framer;
        private readonly ILogger logger;

        public IrDABootApp(string portName, int baudRate, ITranslator translator, INetworkProtocol networkProtocol, int timeout, IIspFramer framer, ILogger logger)
        {
            this.portName = portName;
            this.baudRate = baudRate;
            this.translator = translator;
            this.networkProtocol = networkProtocol;
            this.timeout = timeout;
            this.framer = framer;
            this.logger = logger;
        }
        
        /// <summary>
        /// Thread-pool callback: the state arrives as object, so anything that is not an ISession
        /// makes it return without bootloading.
        /// </summary>
        private void BootloadForwarder(object state)
        {
            ISession session = state as ISession;
            if (session == null) return;
            DoBootload(session);
        }

        public override void SetConstraints(TargetVersion targetVersion, ApplicationVersion applicationVersion, FirmwareStream firmwareStream, int retryLimit, bool relaxed)
        {
            // Each call replaces the previous template; all five arguments go to
            // StandardTemplateFactory.StandardSequence.
            CommunicationTemplate = new CommunicationTemplate(StandardTemplateFactory.StandardSequence(targetVersion, applicationVersion, firmwareStream, retryLimit, relaxed));
        }

        public override ManualResetEvent StartBootProc()
        {
            IrAdapter portLink;
            if (string.IsNullOrEmpty(portName))
                portLink = IrAdapter.New();
            else
                portLink = IrAdapter.New(portName);
            // The baud rate is set on the adapter before the stream is built over it.
            portLink.ChangeBaud(baudRate);
            IrDACommunicationStream stream = new IrDACommunicationStream(portLink, networkProtocol, translator, framer, timeout, logger);
            GenericSession session = new GenericSession(stream);
            // DoBootload runs on a pool thread, and the return below happens right after queuing
            // rather than after the run ends.
            ThreadPool.QueueUserWorkItem(BootloadForwarder, session);
            return WaitHandle;

        }
    }
}

/*
 * Runs a firmware update over an I2C bus. StartBootProc opens an AaI2CPort for the numbered port
 * and slave address, builds the stream and a session, and queues the inherited DoBootload on the
 * thread pool. It returns the base WaitHandle at once.
 */
using System.Threading;
using Bootloader;
using Bootloader.Translator;
using I2CBus;
using Elronex.Logging;
using Elronex.NetworkProtocols;
using NetworkFrames;
using SessionLayer;

namespace ApplicationLayer
{
    public class I2CBootApp : BootApp
    {
        private readonly int comPort;
        private readonly ushort slaveAddress;
        private readonly INetworkProtocol networkProtocol;
        private readonly ITranslator translator;
        private readonly IIspFramer framer;
        private readonly ILogger logger;
        private readonly int timeout;

        public I2CBootApp(int comPort, ushort slaveAddress, int timeout, INetworkProtocol networkProtocol, ITranslator translator, IIspFramer framer, ILogger logger)
        {
            this.comPort = comPort;
            this.networkProtocol = networkProtocol;
            this.slaveAddress = slaveAddress;
            this.timeout = timeout;
            this.translator = translator;
            this.framer = framer;
            this.logger = logger;
        }

        /// <summary>
        /// Thread-pool callback. Any state that is not an ISession is ignored, and the handle stays
        /// unset for this run.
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
            // comPort is whatever number the configurator parsed from the optional port string.
            // The device is built on the calling thread, so its failures reach the caller before
            // anything is queued.
            var device = new AaI2CPort(comPort, slaveAddress, logger);
            var comStream = new I2CBusCommunicationStream(device, networkProtocol, translator, framer, timeout, logger);
            var session = new GenericSession(comStream);
            ThreadPool.QueueUserWorkItem(BootloadForwarder, session);
            return WaitHandle;
        }
    }
}

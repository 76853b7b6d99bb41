/*
 * Runs a boot process over an IrDA adapter. The constructor only stores the settings.
 * StartBootProc opens the adapter, sets its baud rate, wraps it in an IrDA communication stream
 * and a GenericPort session, and starts DoBootload on a background task. It returns WaitHandle at
 * once, so callers wait on that handle rather than on the call.
 */
using System.Threading;
using System.Threading.Tasks;
using Bootloader;
using Bootloader.Translator;
using Bootloader.WireTypes;
using Elronex.IrDA;
using Elronex.Logging;
using Elronex.MessageHandling;
using Elronex.NetworkProtocols;
using NetworkFrames;

namespace ApplicationLayer
{
    class IrDABootApp : BootApp
    {
        private readonly string _portName;
        private readonly int _baudRate;
        private readonly ITranslator _translator;
        private readonly INetworkProtocol _networkProtocol;
        private readonly int _timeout;
        private readonly IIspFramer _framer;
        private readonly bool _validatePackets;

        internal IrDABootApp(string portName, int baudRate, ITranslator translator, INetworkProtocol networkProtocol,
            int timeout, IIspFramer framer, ILogger logger, bool validatePackets)
            : base(logger)
        {
            _portName = portName;
            _baudRate = baudRate;
            _translator = translator;
            _networkProtocol = networkProtocol;
            _timeout = timeout;
            _framer = framer;
            _validatePackets = validatePackets;
        }

        public override ManualResetEvent StartBootProc()
        {
            IrAdapter irda;
            // A null or empty port name calls IrAdapter.New with no argument; otherwise the named
            // port is opened.
            if (string.IsNullOrEmpty(_portName))
            {
                irda = IrAdapter.New();
            }
            else
            {
                irda = IrAdapter.New(_portName);
            }
            
            // The baud rate is set on the adapter before the communication stream is built on top
            // of it.
            irda.ChangeBaud(_baudRate);
            var comm = new IrDACommunicationStream(irda, _networkProtocol, _translator, _framer, _timeout, Logger, _validatePackets);
            var session = new GenericPort(comm);

            TaskFactory taskFactory = new TaskFactory();
            // The bootload runs off the calling thread, so StartBootProc returns before it
            // finishes.
            taskFactory.StartNew(() => DoBootload(session));
            return WaitHandle;
        }
    }
}

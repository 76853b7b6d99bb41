/*
 * Runs a firmware update over a USB HID device. StartBootProc looks the device up by vid and pid,
 * builds a HID communication stream and a session around it, and queues the inherited DoBootload
 * on the thread pool. It returns the base WaitHandle, which CloseBootload sets when the run ends.
 */
using System.Threading;
using Bootloader;
using Bootloader.Translator;
using Elronex.Logging;
using Elronex.NetworkProtocols;
using Elronex.Usb.Hid;
using Elronex.Usb.Hid.Datapipe;
using NetworkFrames;
using SessionLayer;

namespace ApplicationLayer
{
    public class HidBootApp : BootApp
    {
        private readonly INetworkProtocol networkProtocol;
        private readonly ITranslator translator;
        private readonly IIspFramer framer;
        private readonly ILogger logger;
        private readonly int timeout;
        private readonly ushort pid;
        private readonly ushort vid;

        public HidBootApp(INetworkProtocol networkProtocol, ITranslator translator, IIspFramer framer, int timeout, ushort pid, ushort vid, ILogger logger)
        {
            this.networkProtocol = networkProtocol;
            this.timeout = timeout;
            this.pid = pid;
            this.vid = vid;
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
            var device1 = HidDevice.FindDevice(vid, pid, typeof(DatapipeHidDevice));
            // The cast throws InvalidCastException if the lookup returns another type. A null
            // result passes through unchanged into the stream.
            var device = (DatapipeHidDevice)device1;

            var comStream = new HidCommunicationStream(device, networkProtocol, translator, framer, timeout, logger);
            var session = new GenericSession(comStream);
            // Returns at once. Failures in the lookup or in building the stream reach the caller
            // before anything is queued.
            ThreadPool.QueueUserWorkItem(BootloadForwarder, session);
            return WaitHandle;
        }
    }
}

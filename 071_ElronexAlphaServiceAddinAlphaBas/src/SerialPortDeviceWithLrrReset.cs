/*
 * A polling serial device that reports each receive's byte count to an optional LrrReset.
 */
using System.IO.Ports;
using Elronex.Device.Base;

namespace Elronex.AlphaService.Addin.AlphaBase
{
    class SerialPortDeviceWithLrrReset : PollingSerialPortDevice
    {
        private readonly LrrReset _lrrReset;

        public SerialPortDeviceWithLrrReset(SerialPort serialPort, LrrReset lrrReset) : base(serialPort)
        {
            _lrrReset = lrrReset;
        }

        protected override int InternalReceive()
        {
            var receivedDataLength = 0;
            try
            {
                receivedDataLength = base.InternalReceive();
            }
            finally
            {
                // Runs in finally so that every poll reaches LrrReset. A poll where the base
                // receive throws counts as zero bytes.
                if (_lrrReset != null)
                {
                    _lrrReset.Update(receivedDataLength);
                }
            }
            return receivedDataLength;
        }
    }
}

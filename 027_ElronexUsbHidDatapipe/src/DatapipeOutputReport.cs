using System;
using System.Linq;

namespace Elronex.Usb.Hid.Datapipe
{
    public class DatapipeOutputReport : OutputReport
    {
        public DatapipeOutputReport(HidDevice oDev) : base(oDev)
        {
        }

        #region public methods

        /// <summary>
        /// Write data to output report.
        /// </summary>
        /// <param name="data">Data to be written</param>
        /// <param name="offset">Offset from starting index</param>
        /// <param name="length">Number of bytes to be written</param>
        public void WriteReport(byte[] data, int offset, int length)
        {
            // Clearing first leaves bytes past length at zero rather than earlier contents.
            Array.Clear(Buffer, 0, Buffer.Length);

            // length must fit in Buffer, or BlockCopy throws.
            System.Buffer.BlockCopy(data, offset, Buffer, 0, length);
        }

        #endregion
    }
}

using System;
using System.Collections.Generic;
using Elronex.NetworkProtocols;

namespace Elronex.Usb.Hid.Datapipe
{
    public class DatapipeHidDevice : HidDevice
    {
        /// <summary>
		/// Class constructor.
		/// </summary>
		/// <param name="strPath">Device content path in the system</param>
        public DatapipeHidDevice(string strPath) : base(strPath)
        {
        }

        #region public events

        /// <summary>
        /// Event handler for the event when data is received to the device.
        /// </summary>
        public event EventHandler<BinaryDataReceivedEventArgs> OnDataReceived;

        /// <summary>
        /// Raise the event to inform, that new data has been received to the device.
        /// </summary>
        /// <param name="e">Event arguments</param>
        public void InvokeOnDataReceived(BinaryDataReceivedEventArgs e)
        {
            // Copying to a local keeps an unsubscribe on another thread from nulling the handler
            // between check and call.
            var handler = OnDataReceived;
            if (handler != null)
                handler(this, e);
        }
        #endregion

        #region public overrides

        protected override void HandleDataReceived(InputReport oInRep)
        {
            // The first two bytes of each input report are dropped; a BufferLength under 2 throws
            // here.
            var dataBuffer = new Byte[oInRep.BufferLength - 2];

            Buffer.BlockCopy(oInRep.Buffer, 2, dataBuffer, 0, oInRep.BufferLength - 2);

            var eve = new BinaryDataReceivedEventArgs(dataBuffer);

            InvokeOnDataReceived(eve);
        }

        protected override void HandleDeviceRemoved()
        {
        }

        /// <summary>
        /// Writes the device output report content.
        /// </summary>
        /// <param name="data">Report output content</param>
        public void  Write(byte[] data)
        {
            // Reports go out in order, each built only after the previous one was written.
            foreach (DatapipeOutputReport report in GetReports(data))
            {
                base.Write(report);
            }
        }

        /// <summary>
        /// Lazily yields one report per 62-byte chunk: 130 bytes give 62, 62 and 6; empty data
        /// yields none.
        /// </summary>
        public IEnumerable<DatapipeOutputReport> GetReports(byte[] outputData)
        {
            uint bytesLeft = (uint)outputData.Length;
            int offset = 0;

            while (bytesLeft > 0)
            {
                // 62 is the 64-byte report minus the header and length bytes; unused tail bytes
                // stay zero.
                byte length = (byte)(bytesLeft > 62 ? 62 : bytesLeft);

                byte[] reportBytes = new byte[64];

                reportBytes[0] = 0x3F;
                reportBytes[1] = length;

                Buffer.BlockCopy(outputData, offset, reportBytes, 2, length);

                var report = new DatapipeOutputReport(this);
                report.WriteReport(reportBytes, 0, reportBytes.Length);
                yield return report;

                bytesLeft -= length;
                offset += length;
            }
        }

        /// <summary>
		/// Creates input report for the device.
		/// </summary>
		/// <returns>Created report</returns>
        public override InputReport CreateInputReport()
        {
            return new DatapipeInputReport(this);
        }

        #endregion

    }
}

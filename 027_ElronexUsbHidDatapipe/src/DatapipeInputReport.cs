using System.Linq;
using Elronex.Usb.Hid;
namespace Elronex.Usb.Hid.Datapipe
{
    /// <summary>
    /// Class representing input report for device communication with data wrapping.
    /// </summary>
    public class DatapipeInputReport : InputReport
    {
        #region constructors
        /// <summary>
        /// Adds no state or processing; the payload is unpacked in
        /// DatapipeHidDevice.HandleDataReceived instead.
        /// </summary>
        public DatapipeInputReport(HidDevice oDev) : base(oDev)
        {
        }
        #endregion

        #region public overrides
        /// <summary>
        /// Process the input report received from device.
        /// </summary>
        public override void ProcessData()
        {

        }

        #endregion
    }
}

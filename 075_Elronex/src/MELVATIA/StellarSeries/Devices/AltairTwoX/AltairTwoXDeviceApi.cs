using System;
using MELVATIA.StellarSeries.Protocol;
using MELVATIA.StellarSeries.StellarInteraction;
using Elronex.IrDA;
using Elronex.Stellar;
using Elronex.Stellar.Controllers;
using Elronex.Stellar.Data;
using Elronex.Stellar.Datalog;

namespace MELVATIA.StellarSeries.Devices.AltairTwoX
{
    /// <summary>
    /// The Apis for accessing a Altair2X device.
    /// </summary>
    public class AltairTwoXDeviceApi : StellarDeviceBase, IDeviceApi
    {
        #region Constructor

        /// <summary>
        /// Create an Altair 2X device API object.
        /// </summary>
        public AltairTwoXDeviceApi() : 
            base(new StellarParser((int)ProductNumber.Altair2X), AltairTwoXModelName, MaxDownloadRecords)
        {
        }

        #endregion

        #region IDeviceApi implementation

        #region time & date
        /// <summary>
        /// Get a timestamp string...
        /// </summary>
        /// <param name="inputString">Some prefix message</param>
        /// <returns></returns>
        public string TimeStampString(string inputString)
        {
            // Date only, current culture, e.g. "<long date> - ALT2X - <message>".
            return String.Format("{0} - {1} - {2}", DateTime.Today.ToLongDateString(), ModelName, inputString);
        }
        #endregion

        /// <summary>
        /// Cancel any pending transactions.
        /// </summary>
        public new void Cancel()
        {
            base.Cancel();
        }

        /// <summary>
        /// Renegotiate the transfer speed by waiting for an A5 L and responding with 
        /// A4 1A and then A5 8F
        /// </summary>
        /// <param name="communicator">The IrDA port to communicate on.</param>
        public new void SetTransferSpeed(ISerialCommunicator communicator)
        {
            // Uses the base's high-speed handshake, like the ALT4 driver.
            NegotiateHighSpeedTransfer(communicator);
        }

        public new SensorCollection GetSensorsArray(ISerialCommunicator communicator)
        {
            return base.GetSensorsArray(communicator);
        }

        public new Tuple<bool, T, CallReturn> CallEx<T>(CallType command, IStellarSerializable data, Func<byte[], int, T> deserializer, ISerialCommunicator communicator)
        {
            return base.CallEx(command, data, deserializer, communicator);
        }

        /// <summary>
        /// On this device settings are always stored on the device.
        /// Get the settings for a device on the specified port.
        /// </summary>
        /// <param name="serialPort">The port assigned to the device.</param>
        /// <param name="progressCallback"></param>
        /// <returns>The settings object retrieved from the device.</returns>
        public Instrument GetSettingsLegacy(ISerialCommunicator serialPort, Action<int> progressCallback)
        {
            // Settings come from the base Get call. The base calls back into the company,
            // department and name overrides below.
            return Get(serialPort, progressCallback);
        }

        /// <summary>
        /// Gets the current time and date; the instrument's clock is not read.
        /// </summary>
        /// <param name="port">The port to communicate with the device.</param>
        /// <returns>The current local time.</returns>
        public DateTime GetTimeAndDate(ISerialCommunicator port)
        {
            // The host clock is returned; the instrument's clock is never read.
            return DateTime.Now; //NOTE NOT COMPATIBLE WITH ALTAIR2X DEVICE
        }

        /// <summary>
        /// Retrieve the periodic data log from the device.
        /// </summary>
        /// <param name="serialPort">The port the device is on.</param>
        /// <param name="progressCallback"></param>
        /// <returns>A new data log object.</returns>
        public PeriodicLog GetPeriodicLog(ISerialCommunicator serialPort, Action<int> progressCallback)
        {
            return DownloadPeriodicDataLog(serialPort, this, progressCallback);
        }

        public SessionLog GetSessionLog(ISerialCommunicator serialPort, Action<int> progressCallback)
        {
            // "this" is passed so the download runs through this driver's wrappers.
            return DownloadSessionDataLog(serialPort, this, progressCallback);
        }

        /// <summary>
        /// Retrieve the site information from the device.
        /// </summary>
        /// <param name="serialPort"></param>
        /// <param name="index"></param>
        /// <returns>A string (name of the site or whatever else)</returns>
        protected string GetLabelString(CallType whichType, ISerialCommunicator serialPort, int index)
        {
            // The label is chosen only by index: 0 is the user name, 1 the department, 2 the
            // company. The fetched tools are kept in the "tools" field.
            tools = DeviceTools.GetLabelData(null, serialPort, this, index);
            // The bytes just read are turned into text by the tools instance filled on the line
            // above.
            return tools.FromLabelBytes();
        }

        /// <summary>
        /// Replaces the base hook so that the company name comes from label slot 2.
        /// </summary>
        protected override void GetCompany(ISerialCommunicator serialPort, Instrument result)
        {
            // Index 2 must stay paired with the Company field. Swapping indexes silently swaps the
            // fields.
            result.Company = GetLabelString(CallType.GetCompanyName, serialPort, 2);
        }

        protected override void GetDepartment(ISerialCommunicator serialPort, Instrument result)
        {
            // Label slot 1 holds the department.
            result.Department = GetLabelString(CallType.GetDepartmentName, serialPort, 1);
        }

        protected override void GetName(ISerialCommunicator serialPort, Instrument result)
        {
            // Label slot 0 holds the user name.
            result.Name = GetLabelString(CallType.GetUserName, serialPort, 0);
        }

        /// <summary>
        /// Starts as the uninitialised instance and is replaced on every GetLabelString call.
        /// </summary>
        DeviceTools tools = DeviceTools.UnInitialzedTools( );

        #endregion

        /// <summary>
        /// 50 records per request, matching the other 40 ms turnaround models.
        /// </summary>
        private const byte MaxDownloadRecords = 50;    // the max a header can take on command 0x62 with 40ms turnaround

        /// <summary>
        /// Must match the "ALT2X" key in GenericStellarDeviceApi.Select.
        /// </summary>
        private const string AltairTwoXModelName = "ALT2X";
    }
}

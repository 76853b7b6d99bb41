/*
 * Serves settings, sensor, log-download and transfer-speed requests for one instrument model by
 * forwarding to StellarDeviceBase. Speed negotiation uses the base's own
 * NegotiateHighSpeedTransfer routine. The company, department and name overrides each read a label
 * by slot index through DeviceTools and store the text on the Instrument. Every label read
 * replaces the stored tools object.
 */
#region Using Directives

using System;
using MELVATIA.StellarSeries.StellarInteraction;
using Elronex.Detector;
using Elronex.IrDA;
using Elronex.Stellar;
using Elronex.Stellar.Data;
using Elronex.Stellar.Datalog;
using ProtocolParser = MELVATIA.StellarSeries.Protocol.StellarParser;

#endregion

namespace MELVATIA.StellarSeries.Devices.AltairFourX
{
    /// <summary>
    /// Device class for reading/writing instrument settings and downloading session logs for the Altair 4X.
    /// </summary>
    public class AltairFourXDeviceApi : StellarDeviceBase, IDeviceApi
    {
        #region Fields

        private const byte MaxDownloadRecords = 50;
        private const string AltairFourXModelName = "ALT4X";

        /// <summary>
        /// Not null before the first label read; each GetLabelString call overwrites it with the
        /// newest label data.
        /// </summary>
        private DeviceTools tools = DeviceTools.UnInitialzedTools();

        #endregion

        #region Public Methods

        /// <summary>
        /// Uses the shorter base constructor, passing only the parser, model name and record limit.
        /// </summary>
        public AltairFourXDeviceApi()
            : base(new ProtocolParser(DeviceId.AltairFourX), AltairFourXModelName, MaxDownloadRecords)
        {
        }

        public void Cancel()
        {
            base.Cancel();
        }

        public void SetTransferSpeed(ISerialCommunicator communicator)
        {
            // Runs the base negotiation routine instead of a loop defined in this class.
            NegotiateHighSpeedTransfer(communicator);
        }

        public Instrument GetSettingsLegacy(ISerialCommunicator serialPort, Action<int> progressCallback)
        {
            return Get(serialPort, progressCallback);
        }

        public SensorCollection GetSensorsArray(ISerialCommunicator communicator)
        {
            return base.GetSensorsArray(communicator);
        }

        public Tuple<bool, T, CallReturn> CallEx<T>(CallType command, IStellarSerializable data, Func<byte[], int, T> deserializer, ISerialCommunicator communicator)
        {
            return base.CallEx(command, data, deserializer, communicator);
        }

        /// <summary>
        /// Today's long date, ModelName and the input, joined by " - ".
        /// </summary>
        public string TimeStampString(string inputString)
        {
            return string.Format("{0} - {1} - {2}", DateTime.Today.ToLongDateString(), ModelName, inputString);
        }

        public DateTime GetTimeAndDate(ISerialCommunicator port)
        {
            return DateTime.Now;
        }

        public PeriodicLog GetPeriodicLog(ISerialCommunicator serialPort, Action<int> progressCallback)
        {
            return DownloadPeriodicDataLog(serialPort, this, progressCallback);
        }

        public SessionLog GetSessionLog(ISerialCommunicator serialPort, Action<int> progressCallback)
        {
            return DownloadSessionDataLog(serialPort, this, progressCallback);
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Loads the label at the given index through DeviceTools with a null GasDetector and this
        /// instance, keeps the tools object, then decodes its label bytes to text.
        /// </summary>
        protected string GetLabelString(CallType whichType, ISerialCommunicator serialPort, Int32 index)
        {
            tools = DeviceTools.GetLabelData((GasDetector)null, serialPort, this, index);
            return tools.FromLabelBytes();
        }

        /// <summary>
        /// Company reads slot 2, department slot 1 and user name slot 0.
        /// </summary>
        protected override void GetCompany(ISerialCommunicator serialPort, Instrument result)
        {
            result.Company = GetLabelString(CallType.GetCompanyName, serialPort, 2);
        }

        protected override void GetDepartment(ISerialCommunicator serialPort, Instrument result)
        {
            result.Department = GetLabelString(CallType.GetDepartmentName, serialPort, 1);
        }

        protected override void GetName(ISerialCommunicator serialPort, Instrument result)
        {
            result.Name = GetLabelString(CallType.GetUserName, serialPort, 0);
        }
        #endregion
    }
}

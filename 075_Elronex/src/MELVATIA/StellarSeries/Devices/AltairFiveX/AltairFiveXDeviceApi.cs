/*
 * Serves settings, sensor, log-download and transfer-speed requests for one instrument model,
 * passing most of them straight to StellarDeviceBase. It overrides the company, department and
 * name hooks so that each fills its Instrument field from a label fetched through DeviceTools by
 * slot index. Each label read replaces the stored tools object, so it always holds the most recent
 * label data. The speed negotiation steps down through baud rates until one is acknowledged,
 * applied and echoed.
 */
#region Using Directives

using MELVATIA.StellarSeries.StellarInteraction;
using Elronex.Detector;
using Elronex.IrDA;
using Elronex.Serialization;
using Elronex.Stellar;
using Elronex.Stellar.Data;
using Elronex.Stellar.Datalog;
using Elronex.Stellar.Primitives;
using System;
using ProtocolParser = MELVATIA.StellarSeries.Protocol.StellarParser;

#endregion

namespace MELVATIA.StellarSeries.Devices.AltairFiveX
{
    /// <summary>
    /// Device class for reading/writing instrument settings and downloading session logs for the Altair Five X.
    /// </summary>
    public class AltairFiveXDeviceApi : StellarDeviceBase, IDeviceApi
    {
        #region Fields

        private const byte MaxDownloadRecords = 50;
        private const string AltairFiveXModelName = "ALT5X";

        /// <summary>
        /// Starts as an uninitialized tools object so the field is not null before the first label
        /// read; each GetLabelString call overwrites it.
        /// </summary>
        private DeviceTools tools = DeviceTools.UnInitialzedTools();

        #endregion

        #region Public Methods

        /// <summary>
        /// Builds the parser from DeviceId.AltairFiveIR and passes the model name, the limit, zero
        /// and the BinaryConverter.ToUInt32 delegate to the base.
        /// </summary>
        public AltairFiveXDeviceApi()
            : base(new ProtocolParser(DeviceId.AltairFiveIR), AltairFiveXModelName, MaxDownloadRecords, 0, BinaryConverter.ToUInt32)
        {
        }

        /// <summary>
        /// Does the specified communicator.
        /// </summary>
        /// <param name="communicator">The comm connection.</param>
        public void SetTransferSpeed(ISerialCommunicator communicator)
        {
            NegotiateHighSpeedTransferForA5(communicator);
        }

        /// <summary>
        /// Stops at once, keeping the current rate, if the metadata reply reports an error. Each
        /// rate from highest to lowest must then be allowed by the port, acknowledged for exclusive
        /// mode, applied by TryRate and confirmed by TryEcho; the first that passes ends the
        /// search.
        /// </summary>
        private void NegotiateHighSpeedTransferForA5(ISerialCommunicator communicator)
        {
            var res = CallEx(CallType.GetCommunicationsMeta, new ParameterlessCall(), CommunicationMeta.Deserialize, communicator);
            var meta = res.Item2;
            if (meta.HasError) { return; }

            var rates = AvailableBaudRate.GetHighToLowRates();
            foreach (var rate in rates)
            {
                if (!communicator.IsLegalBaud((int)rate)) { continue; }

                // This exclusive-mode request goes out once per legal candidate rate.
                var r = CallEx(CallType.SetPcTransferMode, new ExclusiveModeParameter(ExclusiveModeState.On), ExclusiveModeParameter.Deserialize, communicator);

                // A missing return throws and ends the negotiation; a NACK only skips to the next
                // lower rate.
                if (!r.Item3.HasReturn) { throw new Exception("Invalid baud rate."); }
                if (r.Item3.ReturnIsNack) { continue; }

                if (!TryRate(communicator, rate)) { continue; }

                // A failed echo leaves the loop running at the next lower rate.
                bool hasEcho = TryEcho(rate, communicator);
                if (hasEcho) { break; }
            }
        }

        /// <summary>
        /// Reads a big-endian uint from bytes 8 to 11, so the record needs at least 12 bytes; 00 00
        /// 01 2C decodes to 300.
        /// </summary>
        protected uint GetRecordCount(byte[] bookendRecord)
        {
            // Field offset + data offset + sub-interval offset
            // 8 + 0 + 0
            return BinaryConverter.ToUInt32(bookendRecord, 8, ByteOrder.BigEndian);
        }

        public PeriodicLog GetPeriodicLog(ISerialCommunicator serialPort, Action<int> progressCallback)
        {
            return DownloadPeriodicDataLog(serialPort, this, progressCallback);
        }

        public SessionLog GetSessionLog(ISerialCommunicator serialPort, Action<int> progressCallback)
        {
            return DownloadSessionDataLog(serialPort, this, progressCallback);
        }

        public void Cancel()
        {
            base.Cancel();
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

        public string TimeStampString(string inputString)
        {
            // Yields today's long date, the base ModelName and the input joined by " - ".
            return string.Format("{0} - {1} - {2}", DateTime.Today.ToLongDateString(), ModelName, inputString);
        }

        public DateTime GetTimeAndDate(ISerialCommunicator port)
        {
            return DateTime.Now;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Fetches the label at the given index through DeviceTools with a null GasDetector and
        /// this instance, keeps the returned tools object in the field, then converts its label
        /// bytes to a string.
        /// </summary>
        protected string GetLabelString(CallType whichType, ISerialCommunicator serialPort, Int32 index)
        {
            tools = DeviceTools.GetLabelData((GasDetector)null, serialPort, this, index);
            return tools.FromLabelBytes();
        }

        /// <summary>
        /// Company text comes from label slot 2; department uses slot 1 and user name slot 0.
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

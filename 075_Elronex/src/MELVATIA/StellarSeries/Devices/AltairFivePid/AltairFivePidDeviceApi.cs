/*
 * Exposes settings, sensor, log-download and transfer-speed operations for one instrument model,
 * almost all as direct calls into StellarDeviceBase. The parser, model name and record limit are
 * set once in the constructor and shared by every later call. Its own logic is a baud-rate search
 * that steps down from the fastest rate until the device acknowledges, switches and echoes. A
 * bookend record's count is read as a big-endian integer at a fixed offset.
 */
#region Using Directives

using System;
using MELVATIA.StellarSeries.StellarInteraction;
using Elronex.IrDA;
using Elronex.Serialization;
using Elronex.Stellar;
using Elronex.Stellar.Data;
using Elronex.Stellar.Datalog;
using Elronex.Stellar.Primitives;
using ProtocolParser = MELVATIA.StellarSeries.Protocol.StellarParser;

#endregion

namespace MELVATIA.StellarSeries.Devices.AltairFivePid
{
    /// <summary>
    /// Device class for reading/writing instrument settings and downloading session logs for the Altair Five PID.
    /// </summary>
    public class AltairFivePidDeviceApi : StellarDeviceBase, IDeviceApi
    {
        #region Fields

        /// <summary>
        /// Limit given to the base constructor; declared as a byte, so 255 is its ceiling.
        /// </summary>
        private const byte MaxDownloadRecords = 50;
        private const string AltairFivePidModelName = "ALT5";

        #endregion

        #region Public Methods

        /// <summary>
        /// Builds the parser for DeviceId.AltairFivePID and hands the base the model name, the
        /// limit, zero and the BinaryConverter.ToUInt32 delegate.
        /// </summary>
        public AltairFivePidDeviceApi()
            : base(new ProtocolParser(DeviceId.AltairFivePID), AltairFivePidModelName, MaxDownloadRecords, 0, BinaryConverter.ToUInt32)
        { }

        /// <summary>
        /// Does the specified communicator.
        /// </summary>
        /// <param name="communicator">The comm connection.</param>
        public void SetTransferSpeed(ISerialCommunicator communicator)
        {
            NegotiateHighSpeedTransferForA5(communicator);
        }

        /// <summary>
        /// Returns early, with no rate change, if the metadata reply carries an error. Then it
        /// tries each rate from fastest to slowest and keeps the first that the port allows, the
        /// device acknowledges, TryRate applies and TryEcho confirms. When none qualifies the
        /// method returns without error.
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

                // Requests exclusive PC transfer mode afresh for each candidate rate.
                var r = CallEx(CallType.SetPcTransferMode, new ExclusiveModeParameter(ExclusiveModeState.On), ExclusiveModeParameter.Deserialize, communicator);

                // A call with no return throws and stops all further tries, unlike a NACK, which
                // only skips this rate.
                if (!r.Item3.HasReturn) { throw new Exception("Invalid baud rate."); }
                if (r.Item3.ReturnIsNack) { continue; }

                if (!TryRate(communicator, rate)) { continue; }

                // Leaving the loop needs a confirmed echo; otherwise the next lower rate is
                // attempted.
                bool hasEcho = TryEcho(rate, communicator);
                if (hasEcho) { break; }
            }
        }

        /// <summary>
        /// Decodes bytes 8 to 11 big-endian; the array must be at least 12 long. 00 00 01 00 there
        /// gives 256.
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

        public Instrument GetSettingsLegacy(ISerialCommunicator serialPort, Action<int> progressCallback)
        {
            return Get(serialPort, progressCallback);
        }

        public void Cancel()
        {
            base.Cancel();
        }

        public SensorCollection GetSensorsArray(ISerialCommunicator communicator)
        {
            return base.GetSensorsArray(communicator);
        }

        /// <summary>
        /// Item2 is the deserialized value and Item3 the return status that the rate search reads.
        /// </summary>
        public Tuple<bool, T, CallReturn> CallEx<T>(CallType command, IStellarSerializable data, Func<byte[], int, T> deserializer, ISerialCommunicator communicator)
        {
            return base.CallEx(command, data, deserializer, communicator);
        }

        /// <summary>
        /// Formats as today's long date, " - ", ModelName, " - ", input; "Run" ends the string with
        /// "- Run".
        /// </summary>
        public string TimeStampString(string inputString)
        {
            return string.Format("{0} - {1} - {2}", DateTime.Today.ToLongDateString(), ModelName, inputString);
        }

        public DateTime GetTimeAndDate(ISerialCommunicator port)
        {
            return DateTime.Now;
        }

        #endregion
    }
}

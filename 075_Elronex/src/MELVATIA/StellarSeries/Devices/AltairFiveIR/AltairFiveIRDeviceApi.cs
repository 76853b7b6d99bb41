/*
 * Lets callers read settings and sensors, download logs and negotiate a faster serial rate for one
 * instrument model, mostly by forwarding to StellarDeviceBase. The constructor fixes the parser,
 * model name and record limit once for the life of the instance. SetTransferSpeed runs its own
 * loop over candidate baud rates and stops at the first one that the device accepts and echoes
 * back. GetRecordCount decodes a fixed big-endian field from a bookend record.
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

namespace MELVATIA.StellarSeries.Devices.AltairFiveIR
{
    /// <summary>
    /// Device class for reading/writing instrument settings and downloading session logs for the Altair Five IR.
    /// </summary>
    public class AltairFiveIRDeviceApi : StellarDeviceBase, IDeviceApi
    {
        #region Fields

        /// <summary>
        /// Byte-typed limit passed to the base constructor; the byte type caps it at 255.
        /// </summary>
        private const byte MaxDownloadRecords = 50;
        private const string AltairFiveIRModelName = "ALT-IR";

        #endregion

        #region Public Methods

        /// <summary>
        /// The parser is built from DeviceId.AltairFiveIR; the zero and the
        /// BinaryConverter.ToUInt32 delegate go to the base unchanged.
        /// </summary>
        public AltairFiveIRDeviceApi()
            : base(new ProtocolParser(DeviceId.AltairFiveIR), AltairFiveIRModelName, MaxDownloadRecords, 0, BinaryConverter.ToUInt32)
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
        /// An error in the communications metadata ends the method at once with the current rate
        /// kept. Otherwise each rate from high to low must pass four checks in order: the port
        /// allows it, the device acknowledges exclusive mode, TryRate succeeds, and TryEcho
        /// succeeds.
        /// </summary>
        private void NegotiateHighSpeedTransferForA5(ISerialCommunicator communicator)
        {
            var res = CallEx(CallType.GetCommunicationsMeta, new ParameterlessCall(), CommunicationMeta.Deserialize, communicator);
            var meta = res.Item2;
            if (meta.HasError) { return; }

            var rates = Elronex.Stellar.Primitives.AvailableBaudRate.GetHighToLowRates();
            foreach (var rate in rates)
            {
                // Rates the port cannot produce are skipped before anything is sent to the device.
                if (!communicator.IsLegalBaud((int)rate)) { continue; }

                // The exclusive-mode call is repeated for each candidate rate that reaches this
                // point.
                var r = CallEx(CallType.SetPcTransferMode, new ExclusiveModeParameter(ExclusiveModeState.On), ExclusiveModeParameter.Deserialize, communicator);

                // No return throws and ends negotiation for every remaining rate; a NACK just
                // skips to the next lower one.
                if (!r.Item3.HasReturn) { throw new Exception("Invalid baud rate."); }
                if (r.Item3.ReturnIsNack) { continue; }

                if (!TryRate(communicator, rate)) { continue; }

                // Only a confirmed echo breaks the loop; a failed echo falls through to a lower
                // rate.
                bool hasEcho = TryEcho(rate, communicator);
                if (hasEcho) { break; }
            }
        }

        /// <summary>
        /// Takes a big-endian uint at offset 8, needing at least 12 bytes; bytes 00 00 00 32 there
        /// decode to 50.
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

        /// <summary>
        /// Example: input "Export" gives today's long date, " - ", the base ModelName, " - Export".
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

/*
 * Gives callers settings, sensor, log-download and transfer-speed operations for one instrument
 * model, delegating nearly everything to StellarDeviceBase. The constructor fixes the parser,
 * model name and record limit that every later call shares. Its own logic is a search down the
 * baud-rate list for a rate the device acknowledges, applies and echoes. GetRecordCount reads a
 * fixed big-endian field from a bookend record.
 */
#region Using Directives

using MELVATIA.StellarSeries.StellarInteraction;
using Elronex.IrDA;
using Elronex.Serialization;
using Elronex.Stellar;
using Elronex.Stellar.Data;
using Elronex.Stellar.Datalog;
using Elronex.Stellar.Primitives;
using System;
using ProtocolParser = MELVATIA.StellarSeries.Protocol.StellarParser;

#endregion

namespace MELVATIA.StellarSeries.Devices.AltairFiveXIR
{
    /// <summary>
    /// Device class for reading/writing instrument settings and downloading session logs for the Altair Five XIR.
    /// </summary>
    public class AltairFiveXDeviceApi : StellarDeviceBase, IDeviceApi
    {
        #region Fields

        /// <summary>
        /// Byte-typed limit passed to the base constructor, capped at 255 by its type.
        /// </summary>
        private const byte MaxDownloadRecords = 50;
        private const string AltairFiveXIRModelName = "ALT5XIR";

        #endregion

        #region Public Methods

        /// <summary>
        /// The parser is made from DeviceId.AltairFiveIR; the model name, the limit, zero and
        /// BinaryConverter.ToUInt32 go to the base.
        /// </summary>
        public AltairFiveXDeviceApi()
            : base(new ProtocolParser(DeviceId.AltairFiveIR), AltairFiveXIRModelName, MaxDownloadRecords, 0, BinaryConverter.ToUInt32)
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
        /// A metadata error makes the method return with the rate unchanged. Otherwise rates are
        /// tried fastest first, and the first one that the port allows, the device acknowledges,
        /// TryRate applies and TryEcho confirms ends the loop. If none does, the method returns
        /// normally.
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

                // The exclusive-mode request is repeated for every legal rate tried.
                var r = CallEx(CallType.SetPcTransferMode, new ExclusiveModeParameter(ExclusiveModeState.On), ExclusiveModeParameter.Deserialize, communicator);

                // No return throws and skips all remaining rates; a NACK moves on to the next one.
                if (!r.Item3.HasReturn) { throw new Exception("Invalid baud rate."); }
                if (r.Item3.ReturnIsNack) { continue; }

                if (!TryRate(communicator, rate)) { continue; }

                // Only a successful echo breaks out; otherwise a lower rate is tried.
                bool hasEcho = TryEcho(rate, communicator);
                if (hasEcho) { break; }
            }
        }

        /// <summary>
        /// Big-endian uint at offset 8, so at least 12 bytes are needed; 00 00 00 0A there decodes
        /// to 10.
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
        /// Input "Log" gives today's long date, " - ", ModelName, " - Log".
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

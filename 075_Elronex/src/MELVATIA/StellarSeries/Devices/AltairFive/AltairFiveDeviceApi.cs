/*
 * Adapts the shared Stellar device base to one instrument model so callers can read settings and
 * sensors, download periodic and session logs, and raise the serial link speed through IDeviceApi.
 * Nearly every public member forwards straight to StellarDeviceBase. The logic of its own is the
 * baud-rate negotiation and a big-endian record-count read. The constructor fixes the parser,
 * model name and record limit once, and every later call on the instance reuses them.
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

namespace MELVATIA.StellarSeries.Devices.AltairFive
{
    /// <summary>
    /// Device class for reading/writing instrument settings and downloading session logs for the Altair Five.
    /// </summary>
    public class AltairFiveDeviceApi : StellarDeviceBase, IDeviceApi
    {
        #region Fields

        /// <summary>
        /// Byte-typed limit handed to the base constructor next to the model name; as a byte it
        /// cannot exceed 255.
        /// </summary>
        private const byte MaxDownloadRecords = 50;
        private const string AltairFiveModelName = "ALT5";
        /// <summary>
        /// Raw numeric type id given to the protocol parser, used where a DeviceId member would
        /// otherwise go.
        /// </summary>
        private const byte DeviceTypeId = 70;

        #endregion

        #region Public Methods

        /// <summary>
        /// Passes the model name, the record limit, a zero fourth argument and
        /// BinaryConverter.ToUInt32 as a delegate on to the base.
        /// </summary>
        public AltairFiveDeviceApi()
            : base(new ProtocolParser(DeviceTypeId), AltairFiveModelName, MaxDownloadRecords, 0, BinaryConverter.ToUInt32)
        { }

        public void Cancel()
        {
            base.Cancel();
        }

        /// <summary>
        /// Reads bytes 8 to 11 as a big-endian unsigned count, so the record must hold at least 12
        /// bytes; 00 00 01 2C there gives 300.
        /// </summary>
        protected uint GetRecordCount(byte[] bookendRecord)
        {
            // Field offset + data offset + sub-interval offset
            // 8 + 0 + 0
            return BinaryConverter.ToUInt32(bookendRecord, 8, ByteOrder.BigEndian);
        }

        public Instrument GetSettingsLegacy(ISerialCommunicator serialPort, Action<int> progressCallback)
        {
            return Get(serialPort, progressCallback);
        }

        public SensorCollection GetSensorsArray(ISerialCommunicator communicator)
        {
            return base.GetSensorsArray(communicator);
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
        /// Fetches the communications metadata first and returns quietly, leaving the link
        /// untouched, if it reports an error. Rates are then tried from highest to lowest, stopping
        /// at the first that the port allows, the device acknowledges, TryRate accepts and TryEcho
        /// confirms. If none passes, the loop simply ends.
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

                // The exclusive-mode request is sent again for every legal candidate rate, not
                // once before the loop.
                var r = CallEx(CallType.SetPcTransferMode, new ExclusiveModeParameter(ExclusiveModeState.On), ExclusiveModeParameter.Deserialize, communicator);

                // A missing reply aborts the whole negotiation with an exception, while a NACK
                // only moves on to the next lower rate.
                if (!r.Item3.HasReturn) { throw new Exception("Invalid baud rate."); }
                if (r.Item3.ReturnIsNack) { continue; }

                if (!TryRate(communicator, rate)) { continue; }

                bool hasEcho = TryEcho(rate, communicator);
                if (hasEcho) { break; }
            }
        }

        /// <summary>
        /// Item2 holds the deserialized payload and Item3 the device's return status, which the
        /// negotiation reads for HasReturn and ReturnIsNack.
        /// </summary>
        public Tuple<bool, T, CallReturn> CallEx<T>(CallType command, IStellarSerializable data, Func<byte[], int, T> deserializer, ISerialCommunicator communicator)
        {
            return base.CallEx(command, data, deserializer, communicator);
        }

        /// <summary>
        /// Joins today's long date, the base ModelName and the input with " - "; input "Sync"
        /// yields the date text, the model name, then Sync.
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
    }
}

/*
 * Wraps StellarDeviceBase for one instrument model, offering settings and sensor reads, periodic
 * and session log downloads and serial speed negotiation. The parser, model name and record limit
 * are fixed in the constructor and reused by every call on the instance. Speed negotiation tries
 * baud rates from fastest to slowest and stops at the first one the device acknowledges, applies
 * and echoes. The record count is a big-endian field at a fixed offset.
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

namespace MELVATIA.StellarSeries.Devices.AltairFiveXPID
{
    /// <summary>
    /// Device class for reading/writing instrument settings and downloading session logs for the Altair Five XPID.
    /// </summary>
    public class AltairFiveXPIDDeviceApi : StellarDeviceBase, IDeviceApi
    {
        #region Fields

        /// <summary>
        /// Limit handed to the base constructor; its byte type caps it at 255.
        /// </summary>
        private const byte MaxDownloadRecords = 50;
        private const string AltairFiveXPIDModelName = "ALT5XPID";

        #endregion

        #region Public Methods

        /// <summary>
        /// Parser built from DeviceId.AltairFiveIR; model name, limit, zero and the
        /// BinaryConverter.ToUInt32 delegate pass to the base.
        /// </summary>
        public AltairFiveXPIDDeviceApi()
            : base(new ProtocolParser(DeviceId.AltairFiveIR), AltairFiveXPIDModelName, MaxDownloadRecords, 0, BinaryConverter.ToUInt32)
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
        /// Bails out, keeping the current rate, when the metadata reply has an error. Each rate
        /// from high to low must then pass the port check, an acknowledged exclusive-mode request,
        /// TryRate and TryEcho in that order; the first to pass ends the search.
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

                // Exclusive mode is requested again for each legal candidate rate.
                var r = CallEx(CallType.SetPcTransferMode, new ExclusiveModeParameter(ExclusiveModeState.On), ExclusiveModeParameter.Deserialize, communicator);

                // A missing return throws and ends every further try, while a NACK only drops this
                // rate.
                if (!r.Item3.HasReturn) { throw new Exception("Invalid baud rate."); }
                if (r.Item3.ReturnIsNack) { continue; }

                if (!TryRate(communicator, rate)) { continue; }

                // A failed echo continues the loop at the next lower rate.
                bool hasEcho = TryEcho(rate, communicator);
                if (hasEcho) { break; }
            }
        }

        /// <summary>
        /// Reads bytes 8 to 11 big-endian and needs 12 or more bytes; 00 00 02 00 gives 512.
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
        /// Produces today's long date, ModelName and the input, separated by " - ".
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

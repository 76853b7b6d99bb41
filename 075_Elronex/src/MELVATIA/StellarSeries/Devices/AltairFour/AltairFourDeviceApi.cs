using System;
using MELVATIA.StellarSeries.Protocol;
using MELVATIA.StellarSeries.StellarInteraction;
using Elronex.IrDA;
using Elronex.Stellar;
using Elronex.Stellar.Controllers;
using Elronex.Stellar.Data;
using Elronex.Stellar.Datalog;

namespace MELVATIA.StellarSeries.Devices.AltairFour
{
    /// <summary>
    /// Driver for the model reported as "ALT4". The base receives the product number, the model
    /// name and the number of records to request per download.
    /// </summary>
    public class AltairFourDeviceApi : StellarDeviceBase, IDeviceApi
    {
        #region Constructor

        /// <summary>
        /// Create an Altair Four device API object.
        /// </summary>
        public AltairFourDeviceApi() : base(new StellarParser((int) ProductNumber.Altair4), AltairFourModelName, MaxDownloadRecords)
        {
        }

        #endregion

        #region StellarDeviceBase

        /// <summary>
        /// Cancel any pending transactions.
        /// </summary>
        public new void Cancel()
        {
            // Forwards to the base unchanged. "new" hides the base member instead of overriding
            // it, so a call through a base reference goes straight to the base.
            base.Cancel();
        }

        /// <summary>
        /// Renegotiate the transfer speed by waiting for an A5 L and responding with
        /// A4 1A and then A5 8F
        /// </summary>
        /// <param name="communicator">The IrDA port to communicate on.</param>
        public new void SetTransferSpeed(ISerialCommunicator communicator)
        {
            // This model uses the base's speed handshake. The drivers whose SetTransferSpeed is
            // empty never change speed.
            NegotiateHighSpeedTransfer(communicator);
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
            // Settings come from the base Get call, not from GetFirstGenInstruments, which the
            // older-generation drivers use.
            return Get(serialPort, progressCallback);
        }
        
        public new SensorCollection GetSensorsArray(ISerialCommunicator communicator)
        {
            return base.GetSensorsArray(communicator);
        }

        public new Tuple<bool, T, CallReturn> CallEx<T>(CallType command, IStellarSerializable data, Func<byte[], int, T> deserializer, ISerialCommunicator communicator)
        {
            return base.CallEx(command, data, deserializer, communicator);
        }


        #region time & date

        /// <summary>
        /// Get a timestamp string...
        /// </summary>
        /// <param name="inputString">Some prefix message</param>
        /// <returns></returns>
        public string TimeStampString(string inputString)
        {
            // Date only, with no time of day, formatted in the current culture's long date, e.g.
            // "<long date> - ALT4 - <message>".
            return String.Format("{0} - {1} - {2}", DateTime.Today.ToLongDateString(), ModelName, inputString);
        }

        /// <summary>
        /// Gets the current time and date; the instrument's clock is not read.
        /// </summary>
        /// <param name="port">The port to communicate with the device.</param>
        /// <returns>The current local time.</returns>
        public DateTime GetTimeAndDate(ISerialCommunicator port)
        {
            // The host clock is returned, so this value says nothing about the instrument's own
            // clock.
            return DateTime.Now;
        }

        #endregion

        #region Datalog

        /// <summary>
        /// Retrieve the session log data from the device.
        /// </summary>
        /// <param name="serialPort">The port the device is on.</param>
        /// <param name="progressCallback"></param>
        /// <returns>A new session log object.</returns>
        public SessionLog GetSessionLog(ISerialCommunicator serialPort, Action<int> progressCallback)
        {
            // Passing "this" as the api makes the base download call back through this driver's
            // wrappers.
            return DownloadSessionDataLog(serialPort, this, progressCallback);
        }

        public PeriodicLog GetPeriodicLog(ISerialCommunicator serialPort, Action<int> progressCallback)
        {
            return DownloadPeriodicDataLog(serialPort, this, progressCallback);
        }

        #endregion

        #endregion

        /// <summary>
        /// Passed to the base constructor. The 200 ms Pro driver uses 10, so this value is tied to
        /// the 40 ms response time.
        /// </summary>
        private const byte MaxDownloadRecords = 50;    // the max a header can take on command 0x62 with 40ms turnaround

        /// <summary>
        /// Must equal the key GenericStellarDeviceApi.Select compares against. It is also the
        /// ModelName that TimeStampString prints.
        /// </summary>
        private const string AltairFourModelName = "ALT4";
    }
}

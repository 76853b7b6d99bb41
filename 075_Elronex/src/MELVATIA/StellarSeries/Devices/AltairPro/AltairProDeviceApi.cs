using System;
using MELVATIA.StellarSeries.Protocol;
using MELVATIA.StellarSeries.StellarInteraction;
using Elronex.IrDA;
using Elronex.Stellar;
using Elronex.Stellar.Controllers;
using Elronex.Stellar.Data;
using Elronex.Stellar.Datalog;

namespace MELVATIA.StellarSeries.Devices.AltairPro
{
    /// <summary>
    /// Driver for "ALTPRO". Unlike the ALT4 and ALT2X drivers, it reads settings by the
    /// first-generation path and never negotiates a faster transfer speed.
    /// </summary>
    public class AltairProDeviceApi : StellarDeviceBase, IDeviceApi
    {
        #region Constructor

        /// <summary>
        /// Create an ALTPRO device API object.
        /// </summary>
        public AltairProDeviceApi() : base(new StellarParser((int) ProductNumber.AltairPro), AltairProModelName, MaxDownloadRecords)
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
            // Same format as the other drivers, e.g. "<long date> - ALTPRO - <message>".
            return String.Format("{0} - {1} - {2}", DateTime.Today.ToLongDateString(), ModelName, inputString);
        }

        #endregion

        #region Datalog

        /// <summary>
        /// Retrieve the periodic data log from the device.
        /// </summary>
        /// <param name="serialPort">The port the device is on.</param>
        /// <param name="progressCallback"></param>
        /// <returns>A new data log object.</returns>
        public PeriodicLog GetPeriodicLog(ISerialCommunicator serialPort, Action<int> progressCallback)
        {
            // "this" is passed so the base download goes back through this driver's CallEx and
            // GetSensorsArray wrappers.
            return DownloadPeriodicDataLog(serialPort, this, progressCallback);
        }

        #endregion

        /// <summary>
        /// Renegotiate the transfer speed to a higher speed.
        /// </summary>
        /// <param name="communicator">The IrDA port to communicate on.</param>
        public void SetTransferSpeed(ISerialCommunicator communicator)
        {
            // Not applicable to PM devices at all
        }

        /// <summary>
        /// Get the settings for a device on the specified port in 'legacy' mode.
        /// </summary>
        /// <param name="serialPort">The port assigned to the device.</param>
        /// <param name="progressCallback"></param>
        /// <returns>The settings object retrieved from the device.</returns>
        public Instrument GetSettingsLegacy(ISerialCommunicator serialPort, Action<int> progressCallback)
        {
            // First-generation settings read, the same path Orion, Sirius and Solaris use. The
            // caller's progress callback is passed through.
            return GetFirstGenInstruments(serialPort, progressCallback);
        }

        /// <summary>
        /// Retrieve the session log data from the device.
        /// </summary>
        /// <param name="serialPort">The port the device is on.</param>
        /// <param name="progressCallback"></param>
        /// <returns>A new session log object.</returns>
        public SessionLog GetSessionLog(ISerialCommunicator serialPort, Action<int> progressCallback)
        {
            return DownloadSessionDataLog(serialPort, this, progressCallback);
        }

        /// <summary>
        /// Gets the current time and date; the instrument's clock is not read.
        /// </summary>
        /// <param name="port">The port to communicate with the device.</param>
        /// <returns>The current local time.</returns>
        public DateTime GetTimeAndDate(ISerialCommunicator port)
        {
            // The host clock is returned, not the instrument's.
            return DateTime.Now; //NOTE: this is NOT COMPATABLE WITH THE PM DEVICES.
        }
        
        /// <summary>
        /// Forwards to the base. "new" hides the base member, so a base reference bypasses this
        /// method.
        /// </summary>
        public new void Cancel()
        {
           base.Cancel();
        }

        public new SensorCollection GetSensorsArray(ISerialCommunicator communicator)
        {
            return base.GetSensorsArray(communicator);
        }

        public new Tuple<bool, T, CallReturn> CallEx<T>(CallType command, IStellarSerializable data, Func<byte[], int, T> deserializer, ISerialCommunicator communicator)
        {
            return base.CallEx(command, data, deserializer, communicator);
        }

        #endregion

        /// <summary>
        /// Ten records per request instead of the 50 the 40 ms models use, because this model's
        /// turnaround is 200 ms.
        /// </summary>
        private const byte MaxDownloadRecords = 10;    // the max a header can take on command 0x62 with 200ms turnaround

        /// <summary>
        /// Must match the "ALTPRO" key in GenericStellarDeviceApi.Select.
        /// </summary>
        private const string AltairProModelName = "ALTPRO";
    }
}

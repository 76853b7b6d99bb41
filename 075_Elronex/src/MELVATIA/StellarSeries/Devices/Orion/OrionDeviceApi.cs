using System;
using MELVATIA.StellarSeries.Protocol;
using MELVATIA.StellarSeries.StellarInteraction;
using Elronex.IrDA;
using Elronex.Stellar;
using Elronex.Stellar.Controllers;
using Elronex.Stellar.Data;
using Elronex.Stellar.Datalog;

namespace MELVATIA.StellarSeries.Devices.Orion
{
    /// <summary>
    /// Implementation of IDeviceApi for the Orion devices.
    /// </summary>
    public class OrionDeviceApi : StellarDeviceBase, IDeviceApi
    {
        #region Constructor

        /// <summary>
        /// Create a new Orion Device API object.
        /// </summary>
        public OrionDeviceApi() : base(new StellarParser((int) ProductNumber.Orion), OrionModelName, MaxDownloadRecords)
        {
        }

        #endregion

        #region StellarDeviceBase

      
        /// <summary>
        /// Cancel any pending transactions.
        /// </summary>
        public new void Cancel()
        {
            // Forwards to the base. "new" hides the base member, so a base reference calls the
            // base directly.
            base.Cancel();
        }

     
        /// <summary>
        /// Get the settings for a device on the specified port in 'legacy' mode.
        /// </summary>
        /// <param name="serialPort">The port assigned to the device.</param>
        /// <param name="progressCallback">Lets keep track of progress!</param>
        /// <returns>The settings object retrieved from the device.</returns>
        public Instrument GetSettingsLegacy(ISerialCommunicator serialPort, Action<int> progressCallback)
        {
            // First-generation settings read, shared with the Pro, Sirius and Solaris drivers. The
            // caller's progress callback is passed through.
            return GetFirstGenInstruments(serialPort, progressCallback);
        }
        
        public new SensorCollection GetSensorsArray(ISerialCommunicator communicator)
        {
            // Forwards unchanged. The session and periodic downloads reach this through the "this"
            // passed to them.
            return base.GetSensorsArray(communicator);
        }

        /// <summary>
        /// Retrieve the session log data from the device.
        /// </summary>
        /// <param name="serialPort">The port the device is on.</param>
        /// <param name="progressCallback"></param>
        /// <returns>A new session log object.</returns>
        public SessionLog GetSessionLog(ISerialCommunicator serialPort, Action<int> progressCallback)
        {
            // "this" is passed as the api so the base download calls back through this driver.
            return DownloadSessionDataLog(serialPort, this, progressCallback);
        }

        /// <summary>
        /// Retrieve the periodic data log from the device.
        /// </summary>
        /// <param name="serialPort">The port the device is on.</param>
        /// <param name="progressCallback"></param>
        /// <returns>A new data log object.</returns>
        public PeriodicLog GetPeriodicLog(ISerialCommunicator serialPort, Action<int> progressCallback)
        {
            // The periodic log is supported here, unlike the original ALTAIR driver, which returns
            // null.
            return DownloadPeriodicDataLog(serialPort, this, progressCallback);
        }

        /// <summary>
        /// Renegotiate the transfer speed to a higher speed.
        /// </summary>
        /// <param name="communicator">The IrDA port to communicate on.</param>
               public void SetTransferSpeed(ISerialCommunicator communicator)
        {
            // Already handled in Stellar Device Base
        }
        
        public new Tuple<bool, T, CallReturn> CallEx<T>(CallType command, IStellarSerializable data, Func<byte[], int, T> deserializer, ISerialCommunicator communicator)
        {
            // Forwards unchanged. The log downloads issue their device calls through this member.
            return base.CallEx(command, data, deserializer, communicator);
        }
        #endregion

        #region IDeviceAPi Implementation
        /// <summary>
        /// Get a timestamp string...
        /// </summary>
        /// <param name="inputString">Some prefix message</param>
        /// <returns></returns>
        public string TimeStampString(string inputString)
        {
            // Date only, current culture, e.g. "<long date> - ORION - <message>".
            return String.Format("{0} - {1} - {2}", DateTime.Today.ToLongDateString(), ModelName, inputString);
        }

        /// <summary>
        /// Gets the current time and date; the instrument's clock is not read.
        /// </summary>
        /// <param name="port">The port to communicate with the device.</param>
        /// <returns>The current local time.</returns>
        public DateTime GetTimeAndDate(ISerialCommunicator port)
        {
            // The host clock is returned; the instrument's clock is never read.
            return DateTime.Now;
        }
        #endregion

        /// <summary>
        /// 50 records per request. The base constructor is called without a turnaround argument,
        /// unlike the Sirius driver, which passes 50 ms.
        /// </summary>
        private const byte MaxDownloadRecords = 50;    // the max a header can take on command 0x62 with 40ms turnaround
        
        /// <summary>
        /// Must match the "ORION" key in GenericStellarDeviceApi.Select.
        /// </summary>
        private const string OrionModelName = "ORION";
    }
}

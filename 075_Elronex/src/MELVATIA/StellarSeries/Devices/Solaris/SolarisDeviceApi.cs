using System;
using MELVATIA.StellarSeries.Protocol;
using MELVATIA.StellarSeries.StellarInteraction;
using Elronex.IrDA;
using Elronex.Stellar;
using Elronex.Stellar.Data;
using Elronex.Stellar.Datalog;
using Elronex.Stellar.Controllers;

namespace MELVATIA.StellarSeries.Devices.Solaris
{
    /// <summary>
    /// Solaris driver: first-generation settings, 16 records per request and a 5-second typical
    /// timeout. Its log downloads never report progress.
    /// </summary>
    public class SolarisDeviceApi : StellarDeviceBase, IDeviceApi
    {
        #region Constructor
        /// <summary>
        /// Create a Solaris device API object.
        /// </summary>
        public SolarisDeviceApi() : base(new StellarParser((int)ProductNumber.Solaris), SolarisModelName, MaxDownloadRecords)
        {
            // Assigned after the base constructor has run, so it replaces whatever value the base
            // set. No other driver here changes TypicalTimeout.
            TypicalTimeout = TimeSpan.FromSeconds(SolarisTimeout);
        }
        #endregion

        #region StellarDeviceBase implementation

      

        /// <summary>
        /// Cancel any pending transactions.
        /// </summary>
        public new void Cancel()
        {
            base.Cancel();
        }

    
        /// <summary>
        /// Get the settings for a device on the specified port.
        /// </summary>
        /// <param name="serialPort">The port assigned to the device.</param>
        /// <param name="progressCallback">A progress callback.</param>
        /// <returns>The settings object retrieved from the device.</returns>
        public Instrument GetSettingsLegacy(ISerialCommunicator serialPort, Action<int> progressCallback)
        {
            // First-generation settings read. Unlike the log downloads below, this passes the
            // caller's progress callback through.
            return GetFirstGenInstruments(serialPort, progressCallback);
        }
        

        public new Tuple<bool, T, CallReturn> CallEx<T>(CallType command, IStellarSerializable data, Func<byte[], int, T> deserializer, ISerialCommunicator communicator)
        {
            return base.CallEx(command, data, deserializer, communicator);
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
            // Date only, current culture, e.g. "<long date> - SOLARS - <message>".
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

        public new SensorCollection GetSensorsArray(ISerialCommunicator communicator)
        {
            // Forwards unchanged. The log downloads reach it through the "this" they receive.
            return base.GetSensorsArray(communicator);
        }
        #region Datalog
       
        /// <summary>
        /// Retrieve the periodic data log from the device.
        /// </summary>
        /// <param name="serialPort">The port the device is on.</param>
        /// <param name="progressCallback"></param>
        /// <returns>A new data log object.</returns>
        public PeriodicLog GetPeriodicLog(ISerialCommunicator serialPort, Action<int> progressCallback)
        {
            // null is passed instead of progressCallback, so the caller's callback is never
            // invoked during a periodic download.
            return DownloadPeriodicDataLog(serialPort, this, null);
        }

        /// <summary>
        /// Renegotiate the transfer speed to a higher speed.
        /// </summary>
        /// <param name="communicator">The IrDA port to communicate on.</param>
     
        public void SetTransferSpeed(ISerialCommunicator communicator)
        {
            //NOP not needed
        }

        /// <summary>
        /// Retrieve the session log data from the device.
        /// </summary>
        /// <param name="serialPort">The port the device is on.</param>
        /// <param name="progressCallback"></param>
        /// <returns>A new session log object.</returns>
        public SessionLog GetSessionLog(ISerialCommunicator serialPort, Action<int> progressCallback)
        {
            // Likewise passes null, so the session download reports no progress to the caller.
            return DownloadSessionDataLog(serialPort, this, null);
        }

        #endregion
        #endregion

        /// <summary>
        /// The max number of log entries to fetch from the device
        /// </summary>
        private const byte MaxDownloadRecords = 16;

        /// <summary>
        /// The model name to look for and report about.
        /// </summary> 
        private const string SolarisModelName = "SOLARS";

        /// <summary>
        /// A 5 second timeout for Solaris connection.
        /// </summary>
        private const int SolarisTimeout = 5;

        /// <summary>
        /// The device HeaderId for communicating with Solaris.
        /// </summary>
        private const byte SolarisHeaderId = 68;
    }
}

using System;
using MELVATIA.StellarSeries.Protocol;
using MELVATIA.StellarSeries.StellarInteraction;
using Elronex.IrDA;
using Elronex.Stellar;
using Elronex.Stellar.Controllers;
using Elronex.Stellar.Data;
using Elronex.Stellar.Datalog;

namespace MELVATIA.StellarSeries.Devices.Sirius
{
    /// <summary>
    /// Implementation of IDeviceApi for the Sirius devices.
    /// </summary>
    public class SiriusDeviceApi : StellarDeviceBase, IDeviceApi
    {
        #region Constructor

        /// <summary>
        /// Create a new Sirius Device API object.
        /// </summary>
        public SiriusDeviceApi() : base(new StellarParser((int) ProductNumber.Sirius), SiriusModelName, MaxDownloadRecords,
                                        SiriusTurnaroundMilliseconds)
        {
        }
        #endregion

        #region StellarDeviceBase Implementation

        /// <summary>
        /// Cancel any pending transactions.
        /// </summary>
        public new void Cancel()
        {
            // Forwards to the base. "new" hides the base member, so a base reference bypasses this
            // method.
            base.Cancel();
        }
        
        /// <summary>
        /// Get the settings for a device on the specified port.
        /// </summary>
        /// <param name="serialPort">The port assigned to the device.</param>
        /// <param name="progressCallback">Progress callback fn.</param>
        /// <returns>The settings object retrieved from the device.</returns>
        public Instrument GetSettingsLegacy(ISerialCommunicator serialPort, Action<int> progressCallback)
        {
            // First-generation settings read, the same as Orion, Pro and Solaris. The caller's
            // progress callback is passed through.
            return GetFirstGenInstruments(serialPort, progressCallback);
        }

        public new Tuple<bool, T, CallReturn> CallEx<T>(CallType command, IStellarSerializable data, Func<byte[], int, T> deserializer, ISerialCommunicator communicator)
        {
            // Forwards unchanged. The downloads run their device calls through this member via the
            // "this" they receive.
            return base.CallEx(command, data, deserializer, communicator);
        }
        #endregion

        #region IDeviceApi Implementation

        /// <summary>
        /// Get a timestamp string...
        /// </summary>
        /// <param name="inputString">Some prefix message</param>
        /// <returns></returns>
        public string TimeStampString(string inputString)
        {
            // Date only, current culture, e.g. "<long date> - SIRIUS - <message>".
            return String.Format("{0} - {1} - {2}", DateTime.Today.ToLongDateString(), ModelName, inputString);
        }

        /// <summary>
        /// Gets the current time and date; the instrument's clock is not read.
        /// </summary>
        /// <param name="port">The port to communicate with the device.</param>
        /// <returns>The current local time.</returns>
        public DateTime GetTimeAndDate(ISerialCommunicator port)
        {
            // The host clock is returned, not the instrument's.
            return DateTime.Now;
        }

        public new SensorCollection GetSensorsArray(ISerialCommunicator communicator)
        {
            return base.GetSensorsArray(communicator);
        }

        /// <summary>
        /// Retrieve the periodic data log from the device.
        /// </summary>
        /// <param name="serialPort">The port the device is on.</param>
        /// <param name="progressCallback">Progress callback.</param>
        /// <returns>A new data log object.</returns>
        public PeriodicLog GetPeriodicLog(ISerialCommunicator serialPort, Action<int> progressCallback)
        {
            // "this" is passed so the base download calls back through this driver's wrappers.
            return DownloadPeriodicDataLog(serialPort, this, progressCallback);
        }


        /// <summary>
        /// Renegotiate the transfer speed to a higher speed.
        /// </summary>
        /// <param name="communicator">The IrDA port to communicate on.</param>
        public void SetTransferSpeed(ISerialCommunicator communicator)
        {
            // Already handled by StellarDeviceBase
        }

        /// <summary>
        /// Retrieve the session log data from the device.
        /// </summary>
        /// <param name="serialPort">The port the device is on.</param>
        /// <param name="progressCallback">Progress callback.</param>
        /// <returns>A new session log object.</returns>
        public SessionLog GetSessionLog(ISerialCommunicator serialPort, Action<int> progressCallback)
        {
            // The caller's progress callback is passed on here, unlike the Solaris driver, which
            // passes null.
            return DownloadSessionDataLog(serialPort, this, progressCallback);
        }
        #endregion

        /// <summary>
        /// 50 records per request, the same count the 40 ms drivers use.
        /// </summary>
        private const byte MaxDownloadRecords = 50;    // the max a header can take on command 0x62 with 40ms turnaround
        
        /// <summary>
        /// Must match the "SIRIUS" key in GenericStellarDeviceApi.Select.
        /// </summary>
        private const string SiriusModelName = "SIRIUS";

        /// <summary>
        /// Passed to the base as the extra constructor argument. Among these drivers, only this one
        /// supplies its own turnaround.
        /// </summary>
        private const int SiriusTurnaroundMilliseconds = 50;
    }
}

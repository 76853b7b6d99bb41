using System;
using System.Collections.Generic;
using MELVATIA.StellarSeries.Protocol;
using MELVATIA.StellarSeries.StellarInteraction;
using Elronex.IrDA;
using Elronex.Stellar;
using Elronex.Stellar.Controllers;
using Elronex.Stellar.Data;
using Elronex.Stellar.Datalog;

namespace MELVATIA.StellarSeries.Devices.Altair
{
    /// <summary>
    /// Driver for the original "ALTAIR". It builds settings call by call with one sensor at site 1.
    /// It has no periodic log, live data or speed negotiation, and it downloads session logs with
    /// its own method below.
    /// </summary>
    public class AltairDeviceApi : StellarDeviceBase, IDeviceApi
    {
        #region Constructor

        /// <summary>
        /// Create an Altair device API object.
        /// </summary>
        public AltairDeviceApi() : base(new StellarParser((int) ProductNumber.Altair), AltairModelName, MaxDownloadRecords)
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
            // Date only, current culture, e.g. "<long date> - ALTAIR - <message>".
            return String.Format("{0} - {1} - {2}", DateTime.Today.ToLongDateString(), ModelName, inputString);
        }

        /// <summary>
        /// Gets the current time and date; the instrument's clock is not read.
        /// </summary>
        /// <param name="port">The port to communicate with the device.</param>
        /// <returns>The current local time.</returns>
        public DateTime GetTimeAndDate(ISerialCommunicator port)
        {
            // The host clock is returned, because this model's clock is not read here.
            return DateTime.Now; // Not Supported
        }
        #endregion

        #region Calls
        /// <summary>
        /// On this device settings are always stored on the device.
        /// Get the settings for a device on the specified port.
        /// </summary>
        /// <param name="serialPort">The port assigned to the device.</param>
        /// <param name="progressCallback"></param>
        /// <returns>The settings object retrieved from the device.</returns>
        public Instrument GetSettingsLegacy(ISerialCommunicator serialPort, Action<int> progressCallback)
        {
            // Settings are filled in a fixed order of device calls. Progress is reported in steps
            // of 10, from 10 to 100. The activation read at the end comes after the 100 report.
            Instrument deviceResult = new Instrument();

            // A single parameterless request object is reused for every call that needs no sensor
            // site.
            var noParameterCall = new ParameterlessCall();

            // Fetch DeviceInfo & DeviceOptions
            var asciiResultTuple = CallEx(CallType.GetAsciiNameSiteSerial, noParameterCall,
                InstrumentInfo.Deserialize, serialPort);
            // The name is taken from the name/site/serial reply, and Info keeps the whole reply.
            deviceResult.Name = asciiResultTuple.Item2.Name;
            deviceResult.Info = asciiResultTuple.Item2;
            // progressCallback is invoked directly, so passing null throws a
            // NullReferenceException here.
            progressCallback.Invoke(10);

            var generalOptionsTuple = CallEx(CallType.GetGeneralOptions, noParameterCall, Elronex.Link.Elronex.Stellar.Data.GeneralOptions.Deserialize, serialPort);
            deviceResult.GeneralOptions = generalOptionsTuple.Item2;
            progressCallback.Invoke(20);

            var alarmOptionsTuple = CallEx(CallType.GetAlarmOptions, noParameterCall, AlarmOptions.Deserialize, serialPort);
            deviceResult.AlarmOptions = alarmOptionsTuple.Item2;
            progressCallback.Invoke(30);

            // Fetch SensorInfo
            var sensorInfoTuple = CallEx(CallType.GetSensorBasicInfo, noParameterCall, SensorInfo.Deserialize,
                serialPort);
            // The sensor info is held until the alarm and calibration reads finish, because all
            // three make up one sensor entry.
            progressCallback.Invoke(40);

            // Fetch AlarmData
            var alarmDataTuple = CallEx(CallType.GetAlarmSetpoints, new SensorSite(1), AlarmData.Deserialize,
                serialPort);
            progressCallback.Invoke(50);

            // Fetch Calibration info
            var calInfoTuple = CallEx(CallType.GetLastZeroAndCalibration, new SensorSite(1),
                CalibrationInfo.Deserialize, serialPort);
            progressCallback.Invoke(60);

            // One sensor entry is built from the three site-1 reads. This model is treated as
            // having a single sensor.
            deviceResult.Sensors.AddSensor(sensorInfoTuple.Item2, alarmDataTuple.Item2, calInfoTuple.Item2);

            // Fetch Device Model Version
            var modelSoftwareVersionTuple = CallEx(CallType.GetModelSoftwareVersion, noParameterCall,
                Model.Deserialize, serialPort);
            // Model and software version come from a parameterless call, not from a per-site call.
            deviceResult.Model = modelSoftwareVersionTuple.Item2;
            progressCallback.Invoke(70);

            // Fetch Device CalDue
            var calDueTuple = CallEx(CallType.GetCalibrationDue, noParameterCall, CalDueParameters.Deserialize,
                serialPort);
            deviceResult.CalDueParameters = calDueTuple.Item2;
            progressCallback.Invoke(80);

            // Fetch Device CalibrationGas
            var calibrationGasTuple = CallEx(CallType.GetCalibrationGas, new SensorSite(1),
                CalibrationGas.Deserialize, serialPort);
            progressCallback.Invoke(90);

            // Fetch DatalogOptions
            var datalogTuple = CallEx(CallType.GetDatalogOptions, noParameterCall, DatalogOptions.Deserialize,
                serialPort);
            deviceResult.DatalogOptions = datalogTuple.Item2;
            progressCallback.Invoke(100);

            // The GetDateTime reply is deserialized as minutes since activation, not as a clock
            // value.
            var minsSinceActivation = CallEx(CallType.GetDateTime, new ParameterlessCall(),
                MinutesSinceActivation.Deserialize, serialPort);
            // MonthsLeft is derived from the activation date, not from the calibration due
            // parameters read above.
            deviceResult.MonthsLeft = GetMonthsLeft(minsSinceActivation.Item2);

            return deviceResult;
        }

        /// <summary>
        /// Approximate the months left until two years after the activation date.
        /// </summary>
        /// <param name="minutesSinceActivation">The activation data read from the device.</param>
        /// <returns>The months left, or 0 once that date has passed.</returns>
        private int GetMonthsLeft(MinutesSinceActivation minutesSinceActivation)
        {
            // The deadline is two calendar years after the activation date.
            DateTime expirationDate = minutesSinceActivation.ActivationDate.AddYears(2); // add two years
            // The deadline is measured against the host's local clock, not the device's.
            TimeSpan timeRemaining = expirationDate.Subtract(DateTime.Now);
            // A negative span means the deadline has passed, so the result is clamped to 0.
            bool expired = timeRemaining.CompareTo(new TimeSpan(0)) < 0;
            // Remaining days are divided by 30 and truncated: 75 days gives 2, 29 days gives 0,
            // and 365 days gives 12.
            int monthsRemaining = expired ? 0 : (int)(timeRemaining.TotalDays / 30); // approx 30 days per month!!
            return monthsRemaining;
        }
        #endregion

        #region Datalogging
        /// <summary>
        /// Retrieve the session log data from the device.
        /// </summary>
        /// <param name="serialPort">The port the device is on.</param>
        /// <param name="progressCallback"></param>
        /// <returns>A new session log object.</returns>
        public SessionLog GetSessionLog( ISerialCommunicator serialPort, Action<int> progressCallback)
        {
            // This resolves to the DownloadSessionDataLog declared in this class, which also
            // attaches the activation date.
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
            // Callers must handle a null periodic log for this model. SupportsPeriodicLogging also
            // reports false.
            return null; // Not Supported
        }
        #endregion

        #endregion

        /// <summary>
        /// Cancel any pending transactions.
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

        public bool SupportsLiveData()
        {
            // This model offers no live data.
            return false;
        }

        public bool SupportsPeriodicLogging()
        {
            return false;
        }

        /// <summary>
        /// Transfer speed negotiation is not supported on this device.
        /// </summary>
        /// <param name="communicator">The IrDA port to communicate on.</param>
        public new void SetTransferSpeed(ISerialCommunicator communicator)
        {
            //NOP Not supported
        }

        #region Protected methods
        /// <summary>
        /// Download a complete session log and convert it to a 'human friendly' session log.
        /// </summary>
        /// <param name="communicator">The device to download from.</param>
        /// <param name="api">The Api to use to perform the downloads.</param>
        /// <param name="percentCompleteCallback">Someone to keep updated on the progress of the download.</param>
        /// <returns></returns>
        protected SessionLog DownloadSessionDataLog(ISerialCommunicator communicator, IDeviceApi api, Action<int> percentCompleteCallback)
        {
            // Any failure inside the try block is logged and swallowed, so the caller receives
            // null instead of an exception.
            Elronex.Trace.Logger.WriteLine("Downloading SessionLog");
            // Stays null unless every step up to the SessionLog construction succeeds.
            SessionLog sessionLog = null;
            try
            {
                // Fetch the sensor array and Define the list of sensors loaded in the device.                
                SensorCollection sensorArray = api.GetSensorsArray(communicator);

                // Now get the log
                IEnumerable<Block> dataBlocks = api.GetLog(communicator, MaxLogRecords, LogType.Session, percentCompleteCallback);
                LogFromTheWire logFromTheWire = new LogFromTheWire(); // Build our log object.
                // A block can carry several byte arrays. All of them are stored in the order they
                // were received.
                foreach (Block block in dataBlocks)
                {
                    foreach (byte[] blockBytes in block.GetByteArrays())
                    {
                        logFromTheWire.Store(blockBytes);
                    }
                }

                // Create a log for anyone else to read.
                sessionLog = new SessionLog(logFromTheWire, sensorArray);

                // Fetch the activation time from the device.
                var returnTuple = api.CallEx(CallType.GetDateTime, new ParameterlessCall(),
                    MinutesSinceActivation.Deserialize, communicator);
                
                // Add the activation date
                if(returnTuple.Item1)
                    sessionLog.AltairActivationDate = returnTuple.Item2.ActivationDate;

                // Parse runs last, after the activation date has been assigned. If the date read
                // is unsuccessful, that date is left unset.
                sessionLog.Parse();
            }
            catch (Exception e)
            {
                Elronex.Trace.Logger.WriteLine("Failed to download or validate the session log.");
                // The message and stack trace go only to the trace log, and nothing is rethrown.
                Elronex.Trace.Logger.WriteLine(String.Format("{0} \n {1}", e.Message, e.StackTrace));
            }
            return sessionLog;
        }
        #endregion
        /// <summary>
        /// The max number of log entries to fetch from the device
        /// </summary>
        private const byte MaxDownloadRecords = 10;

        /// <summary>
        /// The model name for this device.
        /// </summary>
        private const string AltairModelName = "ALTAIR";
    }
}

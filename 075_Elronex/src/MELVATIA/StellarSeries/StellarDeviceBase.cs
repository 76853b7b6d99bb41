/*
 * Reads configuration and data logs from a family of gas detectors over a serial or IR link, and
 * sets some of their settings. Each instrument request goes through CallEx. CallEx builds a
 * CallReturn, sends it through PerformSingleCommandEx with up to three attempts, and decodes the
 * reply into a success/value/message tuple. Log downloads work differently: GetLog loops over
 * RunMultiQuery to collect multi-frame blocks until the instrument reports no more records. The
 * download methods wrap GetLog between exclusive-mode On and Off calls. The baud helpers tell the
 * device its new rate before moving the local port to that rate.
 */
using System;
using System.Collections.Generic;
using System.Text;
using MELVATIA.StellarSeries.Protocol;
using MELVATIA.StellarSeries.StellarInteraction;
using Elronex.Extensions;
using Elronex.IrDA;
using Elronex.Stellar;
using Elronex.Stellar.Data;
using ByteOrder = Elronex.Serialization.ByteOrder;
using PeriodicLog = Elronex.Stellar.Datalog.PeriodicLog;
using SessionLog = Elronex.Stellar.Datalog.SessionLog;
using LogFromTheWire = Elronex.Stellar.Datalog.LogFromTheWire;
using UpdateFailedException = Elronex.Stellar.UpdateFailedException;
using Primitives = Elronex.Stellar.Primitives;
using MeasureUnit = Elronex.Stellar.MeasureUnit;
using GasDetector = Elronex.Detector.GasDetector;

using BaudRateSetField = Elronex.Stellar.Primitives.BaudRateSetField;
using GeneralOptions = Elronex.Link.Elronex.Stellar.Data.GeneralOptions;
using LastBumpTimestampParameter = Elronex.Link.Elronex.Stellar.Data.LastBumpTimestampParameter;
using ConsecutiveFailedCalBumpAttemptsParameter = Elronex.Link.Elronex.Stellar.Data.ConsecutiveFailedCalBumpAttemptsParameter;
using CommunicationMeta = Elronex.Stellar.Data.CommunicationMeta;
using ExclusiveModeParameter = Elronex.Stellar.Data.ExclusiveModeParameter;

namespace MELVATIA.StellarSeries {
	// ReSharper disable MemberCanBePrivate.Global

	public abstract class StellarDeviceBase {
		/// <summary>
		/// Timeout for each attempt in PerformSingleCommandEx and RunMultiQuery; the TimeSpan
		/// arguments are days, hours, minutes and seconds. The field is static and not readonly, so
		/// changing it affects every instance and subclass at once.
		/// </summary>
		protected static TimeSpan TypicalTimeout = new TimeSpan(0, 0, 0, 3);   // well this seems like 3 seconds, not a piece. sad.
		protected readonly string ModelName;
		/// <summary>
		/// Passed as maxRecords to GetLog by both download methods. It goes into the block request
		/// as its second byte, and GetLog expects that value plus two responses per block.
		/// </summary>
		protected readonly byte MaxLogRecords;
		/// <summary>
		/// Milliseconds GetLog sleeps after each block request; the three-argument constructor
		/// passes 0, which means no pause.
		/// </summary>
		private readonly int turnaroundMilliseconds; // stoopid.
		/// <summary>
		/// Cleared at the start of GetLog and set by Cancel. GetLog checks it only after each block
		/// query returns, so a cancel takes effect between blocks, not in the middle of one.
		/// </summary>
		protected bool CancelFlag;
		/// <summary>
		/// Reads the log's total record count from the first block's end response; GetLog calls it
		/// with offset 8 and big-endian order.
		/// </summary>
		private readonly Func<byte[], int, ByteOrder, uint> countParser;

		// class properties
		private uint totalRecords;
		/// <summary>
		/// Running sum of records received, used only for the percentage in GetLog. GetLog adds to
		/// it but does not zero it, so the value stays on the instance between downloads.
		/// </summary>
		private int recordsDownloaded;
		private IEnumerable<Block> sessionLog;
		private IEnumerable<Block> periodicLog;

		/// <summary>
		/// Uses GetRecordCount as the count parser, so the total is read as a 16-bit value.
		/// </summary>
		protected StellarDeviceBase(IParser parser, string modelName, byte maxLogRecords, int turnaroundMilliseconds) : this(parser, modelName, maxLogRecords, turnaroundMilliseconds, GetRecordCount) { }

		/// <summary>
		/// The parser argument is not kept; only the model name, record limit, turnaround delay and
		/// count parser are stored.
		/// </summary>
		protected StellarDeviceBase(IParser parser, string modelName, byte maxLogRecords, int turnaroundMilliseconds, Func<byte[], int, ByteOrder, uint> countParser) {
			this.ModelName = modelName;
			this.MaxLogRecords = maxLogRecords;
			this.turnaroundMilliseconds = turnaroundMilliseconds;
			this.countParser = countParser;
		}

		/// <summary>
		/// Leaves the turnaround at 0 and uses the default count parser, so GetLog requests blocks
		/// back to back.
		/// </summary>
		protected StellarDeviceBase(IParser parser, string modelName, byte maxLogRecords) : this(parser, modelName, maxLogRecords, 0) { }

		/// <summary>
		/// Builds an Instrument from the basic query set, without the label strings, bump timestamp
		/// or failed-attempt counters that Get also reads. Each CallEx result is read through Item2
		/// without checking Item1. A failed call therefore stores default values, and the
		/// dereference of Sites on the next lines needs the first call to succeed.
		/// </summary>
		protected Instrument GetFirstGenInstruments(ISerialCommunicator serialPort, Action<int> progressCallback) {
			var result = new Instrument();

			var call = new ParameterlessCall();

			// Query the Instrument Basic Information
			var instrumentInfo = this.CallEx<InstrumentInfo>(CallType.GetAsciiNameSiteSerial, call, InstrumentInfo.Deserialize, serialPort);
			// Name comes from the basic info reply here, while Get fills it from the user-name
			// label instead.
			result.Info = instrumentInfo.Item2;
			result.Sites = instrumentInfo.Item2.Sites;
			result.Name = instrumentInfo.Item2.Name;

			// Example: if ToArray yields 2 entries, total is 5 + 8 = 13.
			var total = 5 + (result.Sites.ToArray().Length * 4); // 9 prior to first GenOpts
			// The division 100 / total is done in integers before the cast, so 100 / 13 gives 7
			// and each tick adds 7 percent.
			var increment = Math.Floor((double)(100 / total));
			var progress = new Progress((int)increment);
			// The first tick is reported after the basic info call, before any other query.
			progressCallback(progress.Next());

			// Query the Instrument General Options
			var generalOptions = this.CallEx<GeneralOptions>(CallType.GetGeneralOptions, call, GeneralOptions.Deserialize, serialPort);
			result.GeneralOptions = generalOptions.Item2;
			progressCallback(progress.Next());

			// Query the Instrument Alarm Options
			var alarmOptions = this.CallEx<AlarmOptions>(CallType.GetAlarmOptions, call, AlarmOptions.Deserialize, serialPort);
			result.AlarmOptions = alarmOptions.Item2;
			progressCallback(progress.Next());

			// Query the Model information
			var model = this.CallEx<Model>(CallType.GetModelSoftwareVersion, call, Model.Deserialize, serialPort);
			result.Model = model.Item2;
			progressCallback(progress.Next());

			// Query Calibration Due
			var calDue = this.CallEx<CalDueParameters>(CallType.GetCalibrationDue, call, CalDueParameters.Deserialize, serialPort);
			result.CalDueParameters = calDue.Item2;
			progressCallback(progress.Next());

			// Query Datalog Options
			var dataLogOptions = this.CallEx<DatalogOptions>(CallType.GetDatalogOptions, call, DatalogOptions.Deserialize, serialPort);
			result.DatalogOptions = dataLogOptions.Item2;
			progressCallback(progress.Next());



			// Spin through the sites, assemble the collection of instruments
			if (result.Sites.Site1) {
				// Each present site is queried in a fixed order: basic sensor info, then alarm
				// setpoints, then last zero and calibration. Each call is followed by one progress
				// tick.
				var sensorInfo = this.CallEx<SensorInfo>(CallType.GetSensorBasicInfo, new SensorSite(1), SensorInfo.Deserialize, serialPort);
				progressCallback(progress.Next());
				var alarmData = this.CallEx<AlarmData>(CallType.GetAlarmSetpoints, new SensorSite(1), AlarmData.Deserialize, serialPort);
				progressCallback(progress.Next());
				var calInfo = this.CallEx<CalibrationInfo>(CallType.GetLastZeroAndCalibration, new SensorSite(1), CalibrationInfo.Deserialize, serialPort);
				progressCallback(progress.Next());
				// The three replies are combined into one sensor entry, whether or not each call
				// succeeded. Sensors are added in site order, 1 to 8.
				result.Sensors.AddSensor(sensorInfo.Item2, alarmData.Item2, calInfo.Item2);
			}

			if (result.Sites.Site2) {
				var sensorInfo = this.CallEx<SensorInfo>(CallType.GetSensorBasicInfo, new SensorSite(2), SensorInfo.Deserialize, serialPort);
				progressCallback(progress.Next());
				var alarmData = this.CallEx<AlarmData>(CallType.GetAlarmSetpoints, new SensorSite(2), AlarmData.Deserialize, serialPort);
				progressCallback(progress.Next());
				var calInfo = this.CallEx<CalibrationInfo>(CallType.GetLastZeroAndCalibration, new SensorSite(2), CalibrationInfo.Deserialize, serialPort);
				progressCallback(progress.Next());
				result.Sensors.AddSensor(sensorInfo.Item2, alarmData.Item2, calInfo.Item2);
			}

			if (result.Sites.Site3) {
				var sensorInfo = this.CallEx<SensorInfo>(CallType.GetSensorBasicInfo, new SensorSite(3), SensorInfo.Deserialize, serialPort);
				progressCallback(progress.Next());
				var alarmData = this.CallEx<AlarmData>(CallType.GetAlarmSetpoints, new SensorSite(3), AlarmData.Deserialize, serialPort);
				progressCallback(progress.Next());
				var calInfo = this.CallEx<CalibrationInfo>(CallType.GetLastZeroAndCalibration, new SensorSite(3), CalibrationInfo.Deserialize, serialPort);
				progressCallback(progress.Next());
				result.Sensors.AddSensor(sensorInfo.Item2, alarmData.Item2, calInfo.Item2);
			}

			if (result.Sites.Site4) {
				var sensorInfo = this.CallEx<SensorInfo>(CallType.GetSensorBasicInfo, new SensorSite(4), SensorInfo.Deserialize, serialPort);
				progressCallback(progress.Next());
				var alarmData = this.CallEx<AlarmData>(CallType.GetAlarmSetpoints, new SensorSite(4), AlarmData.Deserialize, serialPort);
				progressCallback(progress.Next());
				var calInfo = this.CallEx<CalibrationInfo>(CallType.GetLastZeroAndCalibration, new SensorSite(4), CalibrationInfo.Deserialize, serialPort);
				progressCallback(progress.Next());
				result.Sensors.AddSensor(sensorInfo.Item2, alarmData.Item2, calInfo.Item2);
			}

			if (result.Sites.Site5) {
				var sensorInfo = this.CallEx<SensorInfo>(CallType.GetSensorBasicInfo, new SensorSite(5), SensorInfo.Deserialize, serialPort);
				progressCallback(progress.Next());
				var alarmData = this.CallEx<AlarmData>(CallType.GetAlarmSetpoints, new SensorSite(5), AlarmData.Deserialize, serialPort);
				progressCallback(progress.Next());
				var calInfo = this.CallEx<CalibrationInfo>(CallType.GetLastZeroAndCalibration, new SensorSite(5), CalibrationInfo.Deserialize, serialPort);
				progressCallback(progress.Next());
				result.Sensors.AddSensor(sensorInfo.Item2, alarmData.Item2, calInfo.Item2);
			}

			if (result.Sites.Site6) {
				var sensorInfo = this.CallEx<SensorInfo>(CallType.GetSensorBasicInfo, new SensorSite(6), SensorInfo.Deserialize, serialPort);
				progressCallback(progress.Next());
				var alarmData = this.CallEx<AlarmData>(CallType.GetAlarmSetpoints, new SensorSite(6), AlarmData.Deserialize, serialPort);
				progressCallback(progress.Next());
				var calInfo = this.CallEx<CalibrationInfo>(CallType.GetLastZeroAndCalibration, new SensorSite(6), CalibrationInfo.Deserialize, serialPort);
				progressCallback(progress.Next());
				result.Sensors.AddSensor(sensorInfo.Item2, alarmData.Item2, calInfo.Item2);
			}

			if (result.Sites.Site7) {
				var sensorInfo = this.CallEx<SensorInfo>(CallType.GetSensorBasicInfo, new SensorSite(7), SensorInfo.Deserialize, serialPort);
				progressCallback(progress.Next());
				var alarmData = this.CallEx<AlarmData>(CallType.GetAlarmSetpoints, new SensorSite(7), AlarmData.Deserialize, serialPort);
				progressCallback(progress.Next());
				var calInfo = this.CallEx<CalibrationInfo>(CallType.GetLastZeroAndCalibration, new SensorSite(7), CalibrationInfo.Deserialize, serialPort);
				progressCallback(progress.Next());
				result.Sensors.AddSensor(sensorInfo.Item2, alarmData.Item2, calInfo.Item2);
			}

			if (result.Sites.Site8) {
				var sensorInfo = this.CallEx<SensorInfo>(CallType.GetSensorBasicInfo, new SensorSite(8), SensorInfo.Deserialize, serialPort);
				progressCallback(progress.Next());
				var alarmData = this.CallEx<AlarmData>(CallType.GetAlarmSetpoints, new SensorSite(8), AlarmData.Deserialize, serialPort);
				progressCallback(progress.Next());
				var calInfo = this.CallEx<CalibrationInfo>(CallType.GetLastZeroAndCalibration, new SensorSite(8), CalibrationInfo.Deserialize, serialPort);
				progressCallback(progress.Next());
				result.Sensors.AddSensor(sensorInfo.Item2, alarmData.Item2, calInfo.Item2);
			}

			// Second pass over the same site flags: one calibration gas request and one progress
			// tick per present site.
			if (result.Sites.Site1) {
				var gasInfo = this.CallEx<CalibrationGas>(CallType.GetCalibrationGas, new SensorSite(1), CalibrationGas.Deserialize, serialPort);
				progressCallback(progress.Next());
			}

			if (result.Sites.Site2) {
				var gasInfo = this.CallEx<CalibrationGas>(CallType.GetCalibrationGas, new SensorSite(2), CalibrationGas.Deserialize, serialPort);
				progressCallback(progress.Next());
			}


			if (result.Sites.Site3) {
				var gasInfo = this.CallEx<CalibrationGas>(CallType.GetCalibrationGas, new SensorSite(3), CalibrationGas.Deserialize, serialPort);
				progressCallback(progress.Next());
			}

			if (result.Sites.Site4) {
				var gasInfo = this.CallEx<CalibrationGas>(CallType.GetCalibrationGas, new SensorSite(4), CalibrationGas.Deserialize, serialPort);
				progressCallback(progress.Next());
			}

			if (result.Sites.Site5) {
				var gasInfo = this.CallEx<CalibrationGas>(CallType.GetCalibrationGas, new SensorSite(5), CalibrationGas.Deserialize, serialPort);
				progressCallback(progress.Next());
			}

			if (result.Sites.Site6) {
				var gasInfo = this.CallEx<CalibrationGas>(CallType.GetCalibrationGas, new SensorSite(6), CalibrationGas.Deserialize, serialPort);
				progressCallback(progress.Next());
			}

			if (result.Sites.Site7) {
				var gasInfo = this.CallEx<CalibrationGas>(CallType.GetCalibrationGas, new SensorSite(7), CalibrationGas.Deserialize, serialPort);
				progressCallback(progress.Next());
			}

			if (result.Sites.Site8) {
				var gasInfo = this.CallEx<CalibrationGas>(CallType.GetCalibrationGas, new SensorSite(8), CalibrationGas.Deserialize, serialPort);
				progressCallback(progress.Next());
			}

			// Forces the bar to 100 at the end, because the integer increment rarely adds up to
			// exactly 100 (13 ticks of 7 give 91).
			progressCallback(100);
			return result;
		}

		/// <summary>
		/// Empty hook for subclasses; nothing in this class calls it.
		/// </summary>
		protected virtual void InitLabelStrings(ISerialCommunicator serialPort) { }

		/// <summary>
		/// Sends a parameterless label request of the given type and returns the Label of the
		/// decoded reply. Item1 is not checked before Label is read.
		/// </summary>
		protected string GetLabelString(CallType whichType, ISerialCommunicator serialPort) {
			var call = this.CallEx<DeviceLabel>(whichType, new ParameterlessCall(), DeviceLabel.Deserialize, serialPort);
			return call.Item2.Label;
		}

		/// <summary>
		/// Virtual so a device can override how the company label is read, or skip it; Get calls
		/// this hook, then GetDepartment, then GetName, in that order.
		/// </summary>
		protected virtual void GetCompany(ISerialCommunicator serialPort, Instrument result) {
			result.Company = GetLabelString(CallType.GetCompanyName, serialPort);
		}

		protected virtual void GetDepartment(ISerialCommunicator serialPort, Instrument result) {
			result.Department = GetLabelString(CallType.GetDepartmentName, serialPort);
		}

		/// <summary>
		/// Overwrites Instrument.Name with the user-name label. In Get this is the only place Name
		/// is set.
		/// </summary>
		protected virtual void GetName(ISerialCommunicator serialPort, Instrument result) {
			result.Name = GetLabelString(CallType.GetUserName, serialPort);
		}

		/// <summary>
		/// Builds an Instrument with the extended query set: the three label hooks, last bump
		/// timestamp and consecutive failed cal/bump attempts, added to everything
		/// GetFirstGenInstruments reads. The per-site sensor and gas passes are the same.
		/// </summary>
		protected Instrument Get(ISerialCommunicator serialPort, Action<int> progressCallback) {
			var result = new Instrument();
			var call = new ParameterlessCall();

			// Query the Instrument Basic Information
			var instrumentInfo = this.CallEx<InstrumentInfo>(CallType.GetAsciiNameSiteSerial, call, InstrumentInfo.Deserialize, serialPort);
			result.Info = instrumentInfo.Item2;
			result.Sites = instrumentInfo.Item2.Sites;

			// Example: with 3 entries in ToArray, total = 8 + 12 = 20.
			var total = 8 + (result.Sites.ToArray().Length * 4); // 9 prior to first GenOpts
			// Uses floating-point division before the floor, so with total 20 the increment is 5,
			// and with total 16 it is floor(6.25) = 6.
			var increment = Math.Floor(100.0 / total);
			var progress = new Progress((int)increment);
			progressCallback(progress.Next());

			// The label hooks run before the option queries; subclasses that override them change
			// only these three steps.
			this.GetCompany(serialPort, result);
			progressCallback(progress.Next());
			this.GetDepartment(serialPort, result);
			progressCallback(progress.Next());
			this.GetName(serialPort, result);
			progressCallback(progress.Next());

			// Query the Instrument General Options
			var generalOptions = this.CallEx<GeneralOptions>(CallType.GetGeneralOptions, call, GeneralOptions.Deserialize, serialPort);
			result.GeneralOptions = generalOptions.Item2;
			progressCallback(progress.Next());

			// Query the Instrument Alarm Options
			var alarmOptions = this.CallEx<AlarmOptions>(CallType.GetAlarmOptions, call, AlarmOptions.Deserialize, serialPort);
			result.AlarmOptions = alarmOptions.Item2;
			progressCallback(progress.Next());

			// Query the Model information
			var model = this.CallEx<Model>(CallType.GetModelSoftwareVersion, call, Model.Deserialize, serialPort);
			result.Model = model.Item2;
			progressCallback(progress.Next());

			// Query Calibration Due
			var calDue = this.CallEx<CalDueParameters>(CallType.GetCalibrationDue, call, CalDueParameters.Deserialize, serialPort);
			result.CalDueParameters = calDue.Item2;
			progressCallback(progress.Next());

			// Query Last Bump Date
			var lastBump = this.CallEx<LastBumpTimestampParameter>(CallType.GetLastBumpTimestamp, call, LastBumpTimestampParameter.Deserialize, serialPort);
			result.BumpDueParameters = lastBump.Item2;
			progressCallback(progress.Next());

			// Query Failed Cal
			var failCals = this.CallEx<ConsecutiveFailedCalBumpAttemptsParameter>(CallType.GetFailedGX2CalBumps, call, ConsecutiveFailedCalBumpAttemptsParameter.Deserialize, serialPort);
			result.ConsecutiveFailedCalBumpAttempts = failCals.Item2;
			progressCallback(progress.Next());

			// Query Datalog Options
			var dataLogOptions = this.CallEx<DatalogOptions>(CallType.GetDatalogOptions, call, DatalogOptions.Deserialize, serialPort);
			result.DatalogOptions = dataLogOptions.Item2;
			progressCallback(progress.Next());

			// Spin through the sites, assemble the collection of instruments
			if (result.Sites.Site1) {
				var sensorInfo = this.CallEx<SensorInfo>(CallType.GetSensorBasicInfo, new SensorSite(1), SensorInfo.Deserialize, serialPort);
				progressCallback(progress.Next());
				var alarmData = this.CallEx<AlarmData>(CallType.GetAlarmSetpoints, new SensorSite(1), AlarmData.Deserialize, serialPort);
				progressCallback(progress.Next());
				var calInfo = this.CallEx<CalibrationInfo>(CallType.GetLastZeroAndCalibration, new SensorSite(1), CalibrationInfo.Deserialize, serialPort);
				progressCallback(progress.Next());
				result.Sensors.AddSensor(sensorInfo.Item2, alarmData.Item2, calInfo.Item2);
			}

			if (result.Sites.Site2) {
				var sensorInfo = this.CallEx<SensorInfo>(CallType.GetSensorBasicInfo, new SensorSite(2), SensorInfo.Deserialize, serialPort);
				progressCallback(progress.Next());
				var alarmData = this.CallEx<AlarmData>(CallType.GetAlarmSetpoints, new SensorSite(2), AlarmData.Deserialize, serialPort);
				progressCallback(progress.Next());
				var calInfo = this.CallEx<CalibrationInfo>(CallType.GetLastZeroAndCalibration, new SensorSite(2), CalibrationInfo.Deserialize, serialPort);
				progressCallback(progress.Next());
				result.Sensors.AddSensor(sensorInfo.Item2, alarmData.Item2, calInfo.Item2);
			}

			if (result.Sites.Site3) {
				var sensorInfo = this.CallEx<SensorInfo>(CallType.GetSensorBasicInfo, new SensorSite(3), SensorInfo.Deserialize, serialPort);
				progressCallback(progress.Next());
				var alarmData = this.CallEx<AlarmData>(CallType.GetAlarmSetpoints, new SensorSite(3), AlarmData.Deserialize, serialPort);
				progressCallback(progress.Next());
				var calInfo = this.CallEx<CalibrationInfo>(CallType.GetLastZeroAndCalibration, new SensorSite(3), CalibrationInfo.Deserialize, serialPort);
				progressCallback(progress.Next());
				result.Sensors.AddSensor(sensorInfo.Item2, alarmData.Item2, calInfo.Item2);
			}

			if (result.Sites.Site4) {
				var sensorInfo = this.CallEx<SensorInfo>(CallType.GetSensorBasicInfo, new SensorSite(4), SensorInfo.Deserialize, serialPort);
				progressCallback(progress.Next());
				var alarmData = this.CallEx<AlarmData>(CallType.GetAlarmSetpoints, new SensorSite(4), AlarmData.Deserialize, serialPort);
				progressCallback(progress.Next());
				var calInfo = this.CallEx<CalibrationInfo>(CallType.GetLastZeroAndCalibration, new SensorSite(4), CalibrationInfo.Deserialize, serialPort);
				progressCallback(progress.Next());
				result.Sensors.AddSensor(sensorInfo.Item2, alarmData.Item2, calInfo.Item2);
			}

			if (result.Sites.Site5) {
				var sensorInfo = this.CallEx<SensorInfo>(CallType.GetSensorBasicInfo, new SensorSite(5), SensorInfo.Deserialize, serialPort);
				progressCallback(progress.Next());
				var alarmData = this.CallEx<AlarmData>(CallType.GetAlarmSetpoints, new SensorSite(5), AlarmData.Deserialize, serialPort);
				progressCallback(progress.Next());
				var calInfo = this.CallEx<CalibrationInfo>(CallType.GetLastZeroAndCalibration, new SensorSite(5), CalibrationInfo.Deserialize, serialPort);
				progressCallback(progress.Next());
				result.Sensors.AddSensor(sensorInfo.Item2, alarmData.Item2, calInfo.Item2);
			}

			if (result.Sites.Site6) {
				var sensorInfo = this.CallEx<SensorInfo>(CallType.GetSensorBasicInfo, new SensorSite(6), SensorInfo.Deserialize, serialPort);
				progressCallback(progress.Next());
				var alarmData = this.CallEx<AlarmData>(CallType.GetAlarmSetpoints, new SensorSite(6), AlarmData.Deserialize, serialPort);
				progressCallback(progress.Next());
				var calInfo = this.CallEx<CalibrationInfo>(CallType.GetLastZeroAndCalibration, new SensorSite(6), CalibrationInfo.Deserialize, serialPort);
				progressCallback(progress.Next());
				result.Sensors.AddSensor(sensorInfo.Item2, alarmData.Item2, calInfo.Item2);
			}

			if (result.Sites.Site7) {
				var sensorInfo = this.CallEx<SensorInfo>(CallType.GetSensorBasicInfo, new SensorSite(7), SensorInfo.Deserialize, serialPort);
				progressCallback(progress.Next());
				var alarmData = this.CallEx<AlarmData>(CallType.GetAlarmSetpoints, new SensorSite(7), AlarmData.Deserialize, serialPort);
				progressCallback(progress.Next());
				var calInfo = this.CallEx<CalibrationInfo>(CallType.GetLastZeroAndCalibration, new SensorSite(7), CalibrationInfo.Deserialize, serialPort);
				progressCallback(progress.Next());
				result.Sensors.AddSensor(sensorInfo.Item2, alarmData.Item2, calInfo.Item2);
			}

			if (result.Sites.Site8) {
				var sensorInfo = this.CallEx<SensorInfo>(CallType.GetSensorBasicInfo, new SensorSite(8), SensorInfo.Deserialize, serialPort);
				progressCallback(progress.Next());
				var alarmData = this.CallEx<AlarmData>(CallType.GetAlarmSetpoints, new SensorSite(8), AlarmData.Deserialize, serialPort);
				progressCallback(progress.Next());
				var calInfo = this.CallEx<CalibrationInfo>(CallType.GetLastZeroAndCalibration, new SensorSite(8), CalibrationInfo.Deserialize, serialPort);
				progressCallback(progress.Next());
				result.Sensors.AddSensor(sensorInfo.Item2, alarmData.Item2, calInfo.Item2);
			}

			if (result.Sites.Site1) {
				var gasInfo = this.CallEx<CalibrationGas>(CallType.GetCalibrationGas, new SensorSite(1), CalibrationGas.Deserialize, serialPort);
				progressCallback(progress.Next());
			}

			if (result.Sites.Site2) {
				var gasInfo = this.CallEx<CalibrationGas>(CallType.GetCalibrationGas, new SensorSite(2), CalibrationGas.Deserialize, serialPort);
				progressCallback(progress.Next());
			}


			if (result.Sites.Site3) {
				var gasInfo = this.CallEx<CalibrationGas>(CallType.GetCalibrationGas, new SensorSite(3), CalibrationGas.Deserialize, serialPort);
				progressCallback(progress.Next());
			}

			if (result.Sites.Site4) {
				var gasInfo = this.CallEx<CalibrationGas>(CallType.GetCalibrationGas, new SensorSite(4), CalibrationGas.Deserialize, serialPort);
				progressCallback(progress.Next());
			}

			if (result.Sites.Site5) {
				var gasInfo = this.CallEx<CalibrationGas>(CallType.GetCalibrationGas, new SensorSite(5), CalibrationGas.Deserialize, serialPort);
				progressCallback(progress.Next());
			}

			if (result.Sites.Site6) {
				var gasInfo = this.CallEx<CalibrationGas>(CallType.GetCalibrationGas, new SensorSite(6), CalibrationGas.Deserialize, serialPort);
				progressCallback(progress.Next());
			}

			if (result.Sites.Site7) {
				var gasInfo = this.CallEx<CalibrationGas>(CallType.GetCalibrationGas, new SensorSite(7), CalibrationGas.Deserialize, serialPort);
				progressCallback(progress.Next());
			}

			if (result.Sites.Site8) {
				var gasInfo = this.CallEx<CalibrationGas>(CallType.GetCalibrationGas, new SensorSite(8), CalibrationGas.Deserialize, serialPort);
				progressCallback(progress.Next());
			}

			// Final jump to 100, as in GetFirstGenInstruments, hides any shortfall left by the
			// floored increment.
			progressCallback(100);
			return result;
		}

		/// <summary>
		/// These four capability checks return true with no device query. They are not virtual, so
		/// a subclass cannot report a different answer through them.
		/// </summary>
		public bool SupportsLiveData() {
			return true;
		}

		public bool SupportsPeriodicLogging() {
			return true;
		}

		public bool SupportsCalibrationGasModification() {
			return true;
		}

		public bool SupportsCalibrationDueModification() {
			return true;
		}

		/// <summary>
		/// Only sets the flag; GetLog reads it after the block query in progress returns and then
		/// discards everything gathered so far.
		/// </summary>
		protected void Cancel() {
			this.CancelFlag = true;
		}

		/// <summary>
		/// Set from the first block of each GetLog run and used as the divisor for the progress
		/// percentage.
		/// </summary>
		protected uint TotalRecords {
			get { return this.totalRecords; }
			set { this.totalRecords = value; }
		}

		protected int RecordsDownloaded {
			get { return this.recordsDownloaded; }
			set { this.recordsDownloaded = value; }
		}

		/// <summary>
		/// Plain storage with no logic; nothing in this class assigns it, so the value is whatever
		/// a caller sets.
		/// </summary>
		public IEnumerable<Block> SessionLog {
			get { return this.sessionLog; }
			set { this.sessionLog = value; }
		}

		public IEnumerable<Block> PeriodicLog {
			get { return this.periodicLog; }
			set { this.periodicLog = value; }
		}

		/// <summary>
		/// Downloads one log as a list of raw blocks. Each pass sends a two-byte request (step
		/// byte, maxRecords) with header command type 0x40 and the log type as the command. It then
		/// collects maxRecords + 2 frames and reads the end response to decide what to do next. The
		/// loop ends only when a block reports NoMoreRecords, or on cancel (empty list), or by
		/// exception after repeated errors.
		/// </summary>
		public IEnumerable<Block> GetLog(ISerialCommunicator serialPort, byte maxRecords, LogType logTypePrimitive, Action<int> progressCallback) {
			CancelFlag = false;

			var result = new List<Block>();
			var logType = (byte)logTypePrimitive;

			// Count of consecutive Error statuses; a good block resets it to 0.
			var inQueryThreshold = 0;

			// Makes sure the record total is read from the first block only, not from later ones.
			var updateTotals = false;

			var status = DownloadProgress.None;

			var blockCounter = 0;
			// The first request uses step 2. After a good block the step becomes 0, and after an
			// Error it becomes 1, and the next request carries that byte.
			var downloadStep = (byte)2;

			do {
				var blockCall = new byte[] { downloadStep, maxRecords }; // 0x02 gets next block
				var blockMessage = StellarFrame.CreatePayloadedMessage(blockCall, new StellarHeader { Address = 0, CommandType = 0x40, Command = logType });
				Elronex.Trace.Logger.WriteLine(string.Format("INFO: Requesting Block... {0}", blockCounter + 1));

				var blockQueried = RunMultiQuery(blockMessage, maxRecords + 2, serialPort); // slime way, but works

				// On cancel the partial list is replaced by an empty one, so callers get nothing
				// rather than a truncated log. The progress callback's final 100 is still sent
				// after the loop.
				if (this.CancelFlag) {
					result = new List<Block>();
					break;
				}

				// Get the total size of the collection!
				this.RecordsDownloaded += blockQueried.RecordCount; // curr used for progress bar.

				// Spit result
				var blockCollection = blockQueried.EndResponse;

				// Only the first pass sets TotalRecords. If the first block's end response is
				// short or empty, the count parser gets that array as-is.
				if (!updateTotals) {
					// get the instrument result here,
					this.TotalRecords = this.countParser(blockCollection, 8, ByteOrder.BigEndian);
					updateTotals = true;
					Elronex.Trace.Logger.WriteLine(string.Format(@"INFO: Total records in the log: {0}", this.TotalRecords));
				}

				if (progressCallback != null) {
					// Example: 30 records downloaded of 120 gives ceil(25.0) = 25; 31 of 120 gives
					// ceil(25.83) = 26.
					var percent = (int)Math.Ceiling((this.RecordsDownloaded / (double)(this.TotalRecords)) * 100);
					progressCallback(percent);
				}

				// Reads byte 7 of the end response, cast to DownloadProgress.
				status = this.GetDownloadStatus(blockCollection);

				// A finished block and the last block are both kept. NoMoreRecords also ends the
				// loop at the while test below.
				if (status == DownloadProgress.BlockDone || status == DownloadProgress.NoMoreRecords) {
					inQueryThreshold = 0;
					blockCounter++;
					result.Add(blockQueried); // one more block.
					downloadStep = 0;
					Elronex.Trace.Logger.WriteLine(@"INFO: Block received ok.");
				} else {
					// Statuses other than BlockDone, NoMoreRecords and Error leave the step and
					// error count unchanged, so the same request is sent again.
					if (status == DownloadProgress.Error) {
						var sb = new StringBuilder();
						foreach (var t in blockQueried.GetByteArrays())
							sb.Append(t.ToHex());

						Elronex.Trace.Logger.WriteLine(string.Format("ERR:DOWNLOAD ERROR\n{0}", sb));
						// The block's frames are dumped as hex before the retry step is set, so
						// the log shows exactly what failed.
						downloadStep = 0x01;

						// Five errors in a row raise the count to 5; a sixth consecutive error
						// then throws instead of retrying.
						if (inQueryThreshold >= 5)
							throw new Exception("ERR: Download Error Limit Exceeded");
						else
							inQueryThreshold++;
					}
				}
				// Runs on every pass, including retries, so a non-zero turnaround also spaces out
				// error retries.
				System.Threading.Thread.Sleep(this.turnaroundMilliseconds);

			} while (status != DownloadProgress.NoMoreRecords);

			if (progressCallback != null)
				progressCallback(100);

			return result;
		}

		/// <summary>
		/// Default count parser: reads two bytes at startIndex in the given byte order and widens
		/// them to uint, so the largest total it can report is 65535.
		/// </summary>
		protected static uint GetRecordCount(byte[] bookendRecord, int startIndex, ByteOrder order) {
			var result = Elronex.Serialization.BinaryConverter.ToUInt16(bookendRecord, startIndex, order);
			return result;
		}

		/// <summary>
		/// The existing note assumes an end record of at least 8 bytes; a shorter array makes the
		/// index throw.
		/// </summary>
		protected DownloadProgress GetDownloadStatus(byte[] bookendRecord) {
			var result = (DownloadProgress)bookendRecord[7]; // always 8 bytes.
			return result;
		}

		/// <summary>
		/// Collects expectedResponses frames for one inquiry using the shared TypicalTimeout. Any
		/// exception is logged and swallowed, and the empty Block created up front is returned, so
		/// GetLog sees a block with no frames rather than an error.
		/// </summary>
		protected Block RunMultiQuery(byte[] inquiry, int expectedResponses, ISerialCommunicator serialPort) {
			var blockCollection = new Block();

			try {
				var parser = new StellarParser(address: 0);

				// The multi-query object is disposed after each block, so every block request
				// opens a fresh query on the same communicator.
				using (var query = new StellarMultiQuery(parser, serialPort)) {
					blockCollection = query.Query(inquiry, expectedResponses, TypicalTimeout);
				}
			} catch (Exception exc) {
				Elronex.Trace.Logger.WriteLine(string.Format("EXCEPTION:MultiQueryException {0} \n {1}", exc.Message, exc.StackTrace));
			}
			return blockCollection;
		}

		/// <summary>
		/// Sends one command and decodes its reply starting at offset 5 of the reply bytes. Any
		/// exception, including one from the deserializer, is logged and gives (false, default(T),
		/// message). Callers that read Item2 without checking Item1 get default(T) on failure.
		/// </summary>
		protected Tuple<bool, T, CallReturn> CallEx<T>(CallType command, IStellarSerializable data, Func<byte[], int, T> deserializer, ISerialCommunicator communicator) {
			Elronex.Trace.Logger.WriteLine(string.Format("CALL: {0}", command));

			var result = false;
			var returned = default(T);

			var callMessage = new CallReturn(command, data);

			try {
				var response = PerformSingleCommandEx(callMessage, communicator);

				// PerformSingleCommandEx hands back the same CallReturn it was given, so success
				// here depends on the deserializer accepting the Return bytes.
				if (response != null) {
					returned = deserializer(response.Return, 5);
					result = true;
				}

				Elronex.Trace.Logger.WriteLine(string.Format("Success Value: {0}", result)); // bool
				// The type name is logged only on success, so returned.GetType() is not reached
				// when returned may still be default.
				Elronex.Trace.Logger.WriteLine(string.Format("Return Value : {0}", result ? returned.GetType().ToString() : "NULL"));
				Elronex.Trace.Logger.WriteLine(string.Format("Call-Return"));
				Elronex.Trace.Logger.WriteLine(string.Format("\tCall Bytes : {0}", callMessage.Call().ToHex()));
				Elronex.Trace.Logger.WriteLine(string.Format("\tRetn Bytes : {0}", callMessage.Return.ToHex()));

			} catch (Exception exc) {
				Elronex.Trace.Logger.WriteLine(string.Format("CALL_FAIL: {0}, Exception: {1} ", command, exc.Message));
				result = false;
			}

			return new Tuple<bool, T, CallReturn>(result, returned, callMessage);
		}

		/// <summary>
		/// Tries the call up to three times with TypicalTimeout each. The first reply not marked
		/// Invalid is stored in Return and the loop stops. If all three fail, Return keeps whatever
		/// it held before.
		/// </summary>
		protected static CallReturn PerformSingleCommandEx(CallReturn cmdToDo, ISerialCommunicator communicator) {
			var parser = new StellarParser(address: 0);

			using (var query = new StellarQuery(parser, communicator)) {
				for (var i = 0; i < 3; i++) {
					var result = query.Query(cmdToDo.Call(), TypicalTimeout);

					if (!result.Invalid) {
						cmdToDo.Return = result.ReplyMessage;
						break;
					}
					// Logs the zero-based attempt index, so the third failure shows as 2.
					Elronex.Trace.Logger.WriteLine(string.Format("RETRY: {0} for {1}", i, cmdToDo.CallType));
				}
			}

			return cmdToDo;
		}

		/// <summary>
		/// Same three-attempt pattern but with a fixed one-second timeout per attempt and no
		/// CallReturn; it returns Response.None when all attempts come back Invalid.
		/// </summary>
		protected Response RunQuery(byte[] inquiry, ISerialCommunicator communicator) {

			var result = Response.None;

			var parser = new StellarParser(address: 0);

			using (var query = new StellarQuery(parser, communicator)) {
				for (var i = 0; i < 3; i++) {
					// results after a second, which seems like a virtual eternity.
					var response = query.Query(inquiry, TimeSpan.FromMilliseconds(1000));

					if (!response.Invalid) {
						result = response;
						break;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Returns the trimmed model name, or an empty string when the model query fails; GetApi
		/// uses this string to pick the device API.
		/// </summary>
		public string QueryDeviceClass(ISerialCommunicator serialPort) {
			var result = string.Empty;

			var model = this.CallEx<Model>(CallType.GetModelSoftwareVersion, new ParameterlessCall(), Model.Deserialize, serialPort);
			if (model.Item1)
				result = model.Item2.Name.Trim();

			return result;
		}

		/// <summary>
		/// Builds the sensor list used to parse session logs. GetSites is read as one flag per
		/// position, and the counter turns position into a 1-based site number. For example, flags
		/// {true, false, true} query sites 1 and 3.
		/// </summary>
		protected SensorCollection GetSensorsArray(ISerialCommunicator communicator) {
			var result = new SensorCollection();

			var instrumentInfo = this.CallEx<InstrumentInfo>(CallType.GetAsciiNameSiteSerial, new ParameterlessCall(), InstrumentInfo.Deserialize, communicator).Item2;
			var sites = instrumentInfo.Sites.GetSites();

			byte site = 0;
			foreach (var present in sites) {
				// The counter advances before the skip, so an absent site still uses up its
				// number.
				site++;
				if (!present)
					continue;

				// Here alarm setpoints are requested before basic sensor info, unlike Get; the
				// values reach AddSensor in the same argument order either way.
				var alarmData = this.CallEx<AlarmData>(CallType.GetAlarmSetpoints, new SensorSite(site), AlarmData.Deserialize, communicator).Item2;
				var sensorInfo = this.CallEx<SensorInfo>(CallType.GetSensorBasicInfo, new SensorSite(site), SensorInfo.Deserialize, communicator).Item2;
				var calInfo = this.CallEx<CalibrationInfo>(CallType.GetLastZeroAndCalibration, new SensorSite(site), CalibrationInfo.Deserialize, communicator).Item2;
				result.AddSensor(sensorInfo, alarmData, calInfo);
			}

			return result;
		}

		/// <summary>
		/// Scans sites in order and returns the first toxic sensor whose unit is not VOL, as (true,
		/// unit). A toxic sensor in VOL is skipped but leaves toExport set. For example, one toxic
		/// site reporting VOL returns (false, VOL), and no toxic site returns (false, None).
		/// </summary>
		public System.Tuple<bool, MeasureUnit.SensorInfoSensorUnitKind> GetToxicUnit(ISerialCommunicator communicator) {
			var result = false;
			var toExport = MeasureUnit.SensorInfoSensorUnitKind.None;

			try {

				// 1. Query the Instrument Basic Information to get the sites.
				var instrumentInfo = this.CallEx<InstrumentInfo>(CallType.GetAsciiNameSiteSerial, new ParameterlessCall(), InstrumentInfo.Deserialize, communicator);

				// 2. Get the sites, so we can spin through each site and determine what's up.
				var sites = instrumentInfo.Item2.Sites.ToArray();

				// 3. For each site, query the sensor basic info to determine if units match.
				foreach (var site in sites) {
					// Each element from Sites.ToArray() is cast to byte and used as the site
					// number.
					var sensorInfo = this.CallEx<SensorInfo>(CallType.GetSensorBasicInfo, new SensorSite((byte)site), SensorInfo.Deserialize, communicator);

					// A failed sensor query gives a null Item2, and that site is skipped.
					if (sensorInfo.Item2 == null) // no site or whatever
						continue;

					if (sensorInfo.Item2.SensorType != Primitives.SensorType.Toxic)
						continue;

					toExport = MeasureUnit.UnitLabel.ConvertTo(sensorInfo.Item2.UnitLabel);

					if (toExport == MeasureUnit.SensorInfoSensorUnitKind.VOL) {
						continue;
					}
					result = true;
					break;
				}
			} catch (Exception e) {
				Elronex.Trace.Logger.WriteLine("Could not get Toxic Units... " + e.Message);
				result = false;
			}

			return new Tuple<bool, MeasureUnit.SensorInfoSensorUnitKind>(result, toExport);
		}

		/// <summary>
		/// Returns the unit of the first combustible sensor found, as (true, unit), with no
		/// exclusion for VOL. If there is none, or an exception occurs, the flag is false.
		/// </summary>
		public System.Tuple<bool, MeasureUnit.SensorInfoSensorUnitKind> GetCombustibleUnit(ISerialCommunicator communicator) {
			var result = false;
			var toExport = MeasureUnit.SensorInfoSensorUnitKind.None;

			try {
				// 1. Query the Instrument Basic Information to get the sites.
				var instrumentInfo = this.CallEx<InstrumentInfo>(CallType.GetAsciiNameSiteSerial, new ParameterlessCall(), InstrumentInfo.Deserialize, communicator);

				// 2. Get the sites, so we can spin through each site and determine what's up.
				var sites = instrumentInfo.Item2.Sites.ToArray();

				// 3. For each site, query the sensor basic info to determine if units match.
				foreach (var site in sites) {
					var sensorInfo = this.CallEx<SensorInfo>(CallType.GetSensorBasicInfo, new SensorSite((byte)site), SensorInfo.Deserialize, communicator);

					if (sensorInfo.Item2 == null) // no site or whatever
						continue;

					if (sensorInfo.Item2.SensorType != Primitives.SensorType.Combustible)
						continue;

					toExport = MeasureUnit.UnitLabel.ConvertTo(sensorInfo.Item2.UnitLabel);

					result = true;
					break;
				}
			} catch (Exception e) {
				Elronex.Trace.Logger.WriteLine("Could not get Calibration Due... " + e.Message);
				result = false;
			}

			return new Tuple<bool, MeasureUnit.SensorInfoSensorUnitKind>(result, toExport);
		}

		/// <summary>
		/// Rewrites the unit of every toxic sensor whose current unit differs from unitType;
		/// sensors already in that unit are left alone. None is treated as "no change" and returns
		/// before any device traffic.
		/// </summary>
		public void SetToxicUnit(MeasureUnit.SensorInfoSensorUnitKind unitType, ISerialCommunicator communicator) {

			if (unitType == MeasureUnit.SensorInfoSensorUnitKind.None)
				return;

			try {
				// 1. Query the Instrument Basic Information to get the sites.
				var instrumentInfo = this.CallEx<InstrumentInfo>(CallType.GetAsciiNameSiteSerial, new ParameterlessCall(), InstrumentInfo.Deserialize, communicator);

				// 2. Get the sites, so we can spin through each site and determine what's up.
				var sites = instrumentInfo.Item2.Sites.ToArray();

				// 3. For each site, query the sensor basic info to determine if units match.
				foreach (var site in sites) {
					var sii = this.CallEx<SensorInfo>(CallType.GetSensorBasicInfo, new SensorSite((byte)site), SensorInfo.Deserialize, communicator);

					// Unlike GetToxicUnit, there is no null check here, so a failed sensor query
					// makes this line throw into the catch below.
					if (sii.Item2.SensorType != Primitives.SensorType.Toxic)
						continue;

					if (MeasureUnit.UnitLabel.ConvertTo(sii.Item2.UnitLabel) == unitType)
						continue; // don't update matching unit types..

					// The write carries site, new unit, display units derived from the cell type
					// name and the new unit, and the sensor limit narrowed to ushort.
					var info = new SimplifiedSensorInfo((byte)sii.Item2.Site, unitType, MeasureUnit.DisplayUnits.GetDisplayUnits(sii.Item2.CellTypeName, unitType), (ushort)sii.Item2.SensorLimit);
					// The reply of the write is not examined, so a rejected write does not stop
					// the loop or raise an error.
					this.CallEx<SimplifiedSensorInfo>(CallType.SetSensorBasicInfo, info, SimplifiedSensorInfo.Deseralize, communicator);
				}
			} catch (Exception error) {
				Elronex.Trace.Logger.WriteLine("Could not set Toxic Unit... " + error.Message);
				// Any failure becomes UpdateFailedException without the original exception
				// attached; the reason survives only in the trace log.
				throw new UpdateFailedException("SetToxicUnit");
			}
		}

		/// <summary>
		/// Same flow as SetToxicUnit for combustible sensors. It differs in two ways: each write's
		/// reply is checked, and the thrown UpdateFailedException keeps the original error as its
		/// inner exception.
		/// </summary>
		public void SetCombustibleUnit(MeasureUnit.SensorInfoSensorUnitKind unitType, ISerialCommunicator communicator) {

			if (unitType == MeasureUnit.SensorInfoSensorUnitKind.None)
				return;

			try {
				// 1. Query the Instrument Basic Information to get the sites.
				var instrumentInfo = this.CallEx<InstrumentInfo>(CallType.GetAsciiNameSiteSerial, new ParameterlessCall(), InstrumentInfo.Deserialize, communicator);

				// 2. Get the sites, so we can spin through each site and determine what's up.
				var sites = instrumentInfo.Item2.Sites.ToArray();

				// 3. For each site, query the sensor basic info to determine if units match.
				foreach (var site in sites) {
					var sii = this.CallEx<SensorInfo>(CallType.GetSensorBasicInfo, new SensorSite((byte)site), SensorInfo.Deserialize, communicator);

					if (sii.Item2.SensorType != Primitives.SensorType.Combustible)
						continue;

					if (MeasureUnit.UnitLabel.ConvertTo(sii.Item2.UnitLabel) == unitType)
						continue; // don't update matching unit types.

					var info = new SimplifiedSensorInfo((byte)sii.Item2.Site, unitType, MeasureUnit.DisplayUnits.GetDisplayUnits(sii.Item2.CellTypeName, unitType), (ushort)sii.Item2.SensorLimit);
					var response = this.CallEx<SimplifiedSensorInfo>(CallType.SetSensorBasicInfo, info, SimplifiedSensorInfo.Deseralize, communicator);

					// A write with no decoded reply raises CommandNotSupportedException. The catch
					// below turns it into UpdateFailedException, and the remaining sites are not
					// processed.
					if (response.Item2 == null)
						throw new CommandNotSupportedException();
				}
			} catch (Exception error) {
				Elronex.Trace.Logger.WriteLine("Could not set Toxic Unit... " + error.Message);
				throw new UpdateFailedException("SetCombustibleUnit", error);
			}
		}

		/// <summary>
		/// Tries rates from fastest to slowest and stops at the first one where the adapter accepts
		/// the rate, the device confirms it, and an instrument-id request works at it. If
		/// communications metadata cannot be read or reports an error, the link stays at its
		/// current rate.
		/// </summary>
		protected void NegotiateHighSpeedTransfer(ISerialCommunicator communicator) {
			var meta = this.CallEx<CommunicationMeta>(CallType.GetCommunicationsMeta, new ParameterlessCall(), CommunicationMeta.Deserialize, communicator).Item2;
			if (meta == null || meta.HasError) // this is an old instrument.
				return;

			foreach (var currentRate in Primitives.AvailableBaudRate.GetHighToLowRates()) {

				// 2. Set us up to be exclusively us while doing a data transfer.
				this.CallEx<ExclusiveModeParameter>(CallType.SetPcTransferMode, new ExclusiveModeParameter(ExclusiveModeState.On), ExclusiveModeParameter.Deserialize, communicator);

				// 3. Try to negotiate that rate with the detector.
				var negotiated = TryRate(communicator, currentRate);

				// When the adapter or device refuses the rate, the local port is not changed and
				// the next lower rate is tried.
				if (negotiated == false)
					continue;

				// 4. See if we can even talk at that rate.
				var talked = TryEcho(currentRate, communicator);
				// If no rate echoes, the loop ends with the local port at the last rate TryEcho
				// switched to.
				if (talked) {
					break;
				}
			}
		}

		/// <summary>
		/// Switches the local port to the rate first, then sends an instrument-id request. The
		/// result is CallEx's success flag, so any decodable reply counts as a working link.
		/// </summary>
		protected bool TryEcho(Primitives.AvailableBaudRates rate, ISerialCommunicator communicator) {
			var transferRate = Primitives.AvailableBaudRate.ToNumericRate(rate);
			communicator.ChangeBaud(transferRate);
			var echoed = this.CallEx<DeviceAddressId>(CallType.GetInstrumentId, new ParameterlessCall(), DeviceAddressId.Deserialize, communicator).Item1;

			return echoed;
		}

		/// <summary>
		/// Three checks run in order and stop at the first failure: RateNone is refused outright,
		/// then the local adapter must accept the numeric rate, and then the device must accept the
		/// SetBaudRate request.
		/// </summary>
		protected bool TryRate(ISerialCommunicator communicator, Primitives.AvailableBaudRates rate) {
			if (rate == Primitives.AvailableBaudRates.RateNone) return false;
			if (! DongleCanDoRate(rate, communicator)) return false;
			if (!TrySetBaud(rate, communicator)) return false;

			return true;
		}

		/// <summary>
		/// Asks only the local communicator whether the numeric rate is legal; no device traffic is
		/// involved.
		/// </summary>
		private bool DongleCanDoRate(Primitives.AvailableBaudRates rate, ISerialCommunicator communicator) {
			var request = Primitives.AvailableBaudRate.ToNumericRate(rate);
			var response = communicator.IsLegalBaud(request);

			return response;
		}

		/// <summary>
		/// Asks the device to drop to 9600, then always moves the local port to 9600 in the finally
		/// block. The port ends at 9600 even if the device request fails or times out.
		/// </summary>
		public void SetLowSpeedTransfer(GasDetector detector, ISerialCommunicator communicator) {
			try {
				try {
					TrySetBaud(Primitives.AvailableBaudRates.Rate9600, communicator);
				} catch (TimeoutException) {
					Elronex.Trace.Logger.WriteLine("timeout happened, device seemed to stop responding");
					// ignore this.. we just changed bauds.
				}
			} finally {
				communicator.ChangeBaud(9600);
			}
		}

		/// <summary>
		/// Sends SetBaudRate with the rate converted to the device's field value. It succeeds only
		/// if the call decoded and the reply's BaudRate is not Error; any exception gives false.
		/// </summary>
		private bool TrySetBaud(Primitives.AvailableBaudRates rate, ISerialCommunicator communicator) {
			var result = false;
			try {
				var transferRate = Primitives.AvailableBaudRate.ConvertBaudEnum(rate);
				var makeRequest = this.CallEx<IrBaudRateParameters>(CallType.SetBaudRate, new IrBaudRateParameters(transferRate), IrBaudRateParameters.Deserialize, communicator);
				result = makeRequest.Item1 && !(makeRequest.Item2.BaudRate == BaudRateSetField.Error);
			} catch (Exception error) {
				Elronex.Trace.Logger.WriteLine(error.Message);
			}

			return result;
		}

		/// <summary>
		/// Toggles PC Exclusive Mode on the instrument, and downloads the periodic log from the device.
		/// </summary>
		/// <param name="communicator">Valid ISerialCommunicator to comm on.</param>
		/// <param name="api">The device API used to talk to the instrument.</param>
		/// <param name="percentCompleteCallback">Callback delegate with {0..100} to progress bar a download status.</param>
		/// <returns>A parsed PeriodicLog or NULL on error.</returns>
		protected virtual PeriodicLog DownloadPeriodicDataLog(ISerialCommunicator communicator, IDeviceApi api, Action<int> percentCompleteCallback) {
			// All device calls here go through the passed api rather than this instance. The baud
			// change and the log request therefore follow the selected device's behaviour.
			Elronex.Trace.Logger.WriteLine("INFO: Downloading PeriodicLog");

			PeriodicLog result = null;
			try {
				var few = api.CallEx<ExclusiveModeParameter>(CallType.SetPcTransferMode, new ExclusiveModeParameter(ExclusiveModeState.On), ExclusiveModeParameter.Deserialize, communicator);

				// The download starts only if the call succeeded and the device echoes On;
				// otherwise nothing else is sent and null is returned.
				if (few.Item1 && few.Item2.Mode == ExclusiveModeState.On) {
					api.SetTransferSpeed(communicator); // faster! fastest possible baud rate will go.(ha ha get it? ha ha..)
					var periodic = api.GetLog(communicator, MaxLogRecords, LogType.Periodic, percentCompleteCallback);
					// Exclusive mode is switched Off only after GetLog returns. If GetLog throws,
					// this call is skipped and the catch below returns null.
					api.CallEx<ExclusiveModeParameter>(CallType.SetPcTransferMode, new ExclusiveModeParameter(ExclusiveModeState.Off), ExclusiveModeParameter.Deserialize, communicator);
					var storage = new LogFromTheWire();

					// Every frame of every block is stored in order, one after another, so the
					// parser sees the log as one continuous stream of frames.
					foreach (var periodicBlock in periodic)
						foreach (var block in periodicBlock.GetByteArrays())
							storage.Store(block);

					result = new PeriodicLog(storage);
				} else {
					Elronex.Trace.Logger.WriteLine("ERR:Could not set exclusive mode on the device for periodic download.");
				}
			} catch (Exception excp) {
				Elronex.Trace.Logger.WriteLine(string.Format("EXCEPTION: Failed to download or validate the periodic log. {0}\n{1}", excp.Message, excp.StackTrace));
			}
			return result;
		}

		/// <summary>
		/// Toggles PC Exclusive Mode on the instrument, and downloads the session log.
		/// </summary>
		/// <param name="communicator">Valid ISerialCommunicator to comm on.</param>
		/// <param name="api">The device API used to talk to the instrument.</param>
		/// <param name="percentCompleteCallback">Callback delegate with {0..100} to progress bar a download status.</param>
		/// <returns>A parsed SessionLog class or NULL on error.</returns>
		protected virtual SessionLog DownloadSessionDataLog(ISerialCommunicator communicator, IDeviceApi api, Action<int> percentCompleteCallback) {
			// Same exclusive-mode wrapper as the periodic download, but it keeps the current baud
			// rate. It also reads the sensors array first, because SessionLog needs it to parse
			// the records.
			Elronex.Trace.Logger.WriteLine("INFO: Downloading SessionLog");

			SessionLog result = null;
			try {
				var few = api.CallEx<ExclusiveModeParameter>(CallType.SetPcTransferMode, new ExclusiveModeParameter(ExclusiveModeState.On), ExclusiveModeParameter.Deserialize, communicator);

				if (few.Item1 && few.Item2.Mode == ExclusiveModeState.On) {

					// download the sensors array.
					var metas = api.GetSensorsArray(communicator);
					var session = api.GetLog(communicator, MaxLogRecords, LogType.Session, percentCompleteCallback);
					api.CallEx<ExclusiveModeParameter>(CallType.SetPcTransferMode, new ExclusiveModeParameter(ExclusiveModeState.Off), ExclusiveModeParameter.Deserialize, communicator);
					var storage = new LogFromTheWire();

					foreach (var sessionBlock in session)
						foreach (var block in sessionBlock.GetByteArrays())
							storage.Store(block);

					result = new SessionLog(storage, metas);
					// Parsing runs inside the try, so a parse error is logged and the method
					// returns null instead of a partly parsed log.
					result.Parse();
				} else {
					Elronex.Trace.Logger.WriteLine("ERR:Could not set exclusive mode on the device for session download.");
				}
			} catch (Exception excp) {
				Elronex.Trace.Logger.WriteLine(string.Format("EXCEPTION: Failed to download or validate the periodic log. {0}\n{1}", excp.Message, excp.StackTrace));
			}
			return result;
		}

		/// <summary>
		/// This creates an enumeration of valid percentages from 0 to 100%, given a "tick", which is the percent to
		/// advance each next() call.
		/// </summary>
		internal class Progress {
			/// <summary>
			/// Current percentage; starts at 0 and changes only through Next.
			/// </summary>
			private int progress;
			/// <summary>
			/// Fixed step added on each Next; Get and GetFirstGenInstruments compute it as a
			/// floored 100 / total.
			/// </summary>
			private readonly int increment;

			public Progress(int increment) {
				this.increment = increment;
				this.progress = 0;
			}

			/// <summary>
			/// Adds the step and clamps the result to 0..100. For example, with a step of 7, the
			/// 14th call returns 98 and the 15th returns 100 instead of 105; further calls stay at
			/// 100.
			/// </summary>
			public int Next() {
				this.progress = this.progress + this.increment;
				if (this.progress > 100) {
					this.progress = 100;
				}
				if (this.progress < 0) {
					this.progress = 0;
				}
				return this.progress;
			}
		}

		/// <summary>
		/// Carries no message or inner exception; nothing in this class throws it.
		/// </summary>
		public class ConnectionFailedException : Exception
		{
			public ConnectionFailedException() {}
		}
		
		/// <summary>
		/// Uses a generic device API only to read the model name, then hands that name to Select to
		/// get the device-specific API. An empty name from a failed query is passed to Select
		/// as-is.
		/// </summary>
		public static IDeviceApi GetApi(ISerialCommunicator communicator) {
			var api = new MELVATIA.StellarSeries.Devices.GenericDevice.GenericStellarDeviceApi();
			var classNAme = api.QueryDeviceClass(communicator);
			var detectorApi = api.Select(classNAme);
			return detectorApi;
		}
	}
}

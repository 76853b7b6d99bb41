/*
 * Imports the device's memory log. After the base PrepareLog accepts the binary, the header and
 * management area are skipped, and the rest is cut into 20-byte entries, classified by the data
 * factory, rotated into order and grouped into sessions. Each session becomes a DatalogViewModel,
 * filled in time-stamp order with temperature and pressure points, error and warning events, alarm
 * runs and short-check results. The model is then given thresholds, compressed, processed and
 * tagged with the session's rebuilt raw bytes. Finished models are appended to the inherited Data
 * list, newest start first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Database.Models;
using Elronex.Library.Measures;
using NLog;

namespace Elronex.AlphaControl.Business_Infrastructure
{
	public class SlsLog : CompressingDataLog
	{
		/// <summary>
		/// The public constructors default the repository factory to DatabaseRepositoryFactory and
		/// the file reader to FileImpl. All of them chain to the private constructor, which fixes
		/// the log type to SingleLineScout.
		/// </summary>
		public SlsLog() : this(new DatabaseRepositoryFactory(), new FileImpl())
		{
		}

		public SlsLog(IDatabaseRepositoryFactory datalogDbReproFactory) : this(datalogDbReproFactory, new FileImpl())
		{
		}

		public SlsLog(IFileImpl fileReader) : this(new DatabaseRepositoryFactory(), fileReader)
		{
		}

		private SlsLog(IDatabaseRepositoryFactory datalogDbReproFactory, IFileImpl logFileReader) :
				base(DatalogType.SingleLineScout, datalogDbReproFactory, logFileReader)
		{
		}

		protected override bool ProcessLog(byte[] binary)
		{
			List<DatalogViewModel> importedData = new List<DatalogViewModel>();
			DatalogViewModel data = null;

			if (!PrepareLog(binary))
			{
				return false;
			}

			try
			{
				// The skipped area is 84 header bytes plus 2 × 20 = 40 management bytes, so entry
				// slots start at byte 124.
				int startAdress = NumberOfManagememtLogEntries * LogEntrySizeInBytes;
				byte[] managementMemory = new byte[84];
				Buffer.BlockCopy(binary, 0, managementMemory, 0, 84);

				foreach (var session in Parse(binary.Skip(84 + startAdress)))
				{
					data = new DatalogViewModel(LogType, session.SessionStart, SerialNumber)
					{
						SessionNumber = session.SessionId.ToString(CultureInfo.InvariantCulture)
					};

					var pressurePoints = new List<TimeValue>();

					// Entries are handled in time-stamp order rather than slot order, so alarm
					// runs and short-check start and end follow time.
					foreach (var entry in session.LogEntries.OrderBy(x => x.TimeStamp))
					{
						var time = entry.TimeStamp;

						ProcessStateEntry(entry, time, data, pressurePoints);
						// Each processor ignores other entry types, so every entry lands in at
						// most one of them, and session-start entries in none.
						ProcessErrorEntry(entry, data, time);
						ProcessWarningEntry(entry, data, time);
					}

					data.AddPressureRecords(pressurePoints);
					ProcessLogData(data);
					data.SetBytes(session.RawBytes, 0, session.RawBytes.Length);
					importedData.Add(data);
				}

				// Models are added only after every session has succeeded. An exception in any
				// session is logged, leaves Data unchanged for this call, and the method still
				// returns true.
				Data.AddRange(importedData.OrderByDescending(x => x.StartDate).ToList());
			}
			catch (Exception ex)
			{
				Logger.Error("Exception while decoding alphaScout memory log: {0}", ex.Message);
			}

			return true;
		}

		private void ProcessWarningEntry(SlsLogEntry log, DatalogViewModel data, DateTime time)
		{
			if (log is SlsLogWarningEntry warningEntry)
			{
				SetEvent(data.Warning, new TimeValue(DatalogViewModel.AlarmTypes.Warning, time)
				{
					AdditionalData = Convert.ToString(warningEntry.ErrorCode)
				});
			}
		}

		private void ProcessErrorEntry(SlsLogEntry log, DatalogViewModel data, DateTime time)
		{
			// Warning entries derive from error entries, so they are excluded here and left to
			// ProcessWarningEntry.
			if (log is SlsLogErrorEntry errorEntry && !(log is SlsLogWarningEntry))
			{
				SetEvent(data.ErrorAlarm, new TimeValue(DatalogViewModel.AlarmTypes.ErrorAlarm, time)
				{
					AdditionalData = Convert.ToString(errorEntry.ErrorCode)
				});
			}
		}

		private void ProcessStateEntry(SlsLogEntry log, DateTime time, DatalogViewModel data, List<TimeValue> pressurePoints)
		{
			if (log is SlsLogStateEntry stateEntry)
			{
				// Temperature is read as Celsius and pressure as bar, both converted to the
				// inherited display scales and truncated to int.
				var temperaturePoint = new TimeValue
				{
					TimeStamp = time,
					Value = (int)Temperature.FromCelsius(stateEntry.Temperature).To(_temperatureScale)
				};
				data.Temperature.Add(temperaturePoint);

				var pressurePoint = new TimeValue
				{
					TimeStamp = time,
					Value = (int)Pressure.FromBar(stateEntry.Pressure).To(_pressureScale)
				};

				// Pressure points are collected per session and passed to AddPressureRecords once
				// all entries are read, while temperature points go straight into the model.
				pressurePoints.Add(pressurePoint);

				ProcessStateEntryAlarms(time, data, stateEntry);
				ProcessStateEntryEvents(time, data, stateEntry);
			}
		}

		private void ProcessStateEntryAlarms(DateTime time, DatalogViewModel data, SlsLogStateEntry stateEntry)
		{
			// Every state entry offers a point to each of these six lists: an alarm-typed value
			// when its flag is set and a time-only value when it is clear. SetAlarm merges
			// repeats.
			SetAlarm(data.LowBattery, stateEntry.BatteryWarning ?
					new TimeValue(DatalogViewModel.AlarmTypes.BatteryAlarm, time) : new TimeValue(time));

			SetAlarm(data.ManualAlarm, stateEntry.ManualAlarm ?
					new TimeValue(DatalogViewModel.AlarmTypes.ManualAlarm, time) : new TimeValue(time));

			SetAlarm(data.MotionAlarm, stateEntry.MotionFullAlarm ?
					new TimeValue(DatalogViewModel.AlarmTypes.MotionAlarm, time) : new TimeValue(time));

			SetAlarm(data.PressureAlarmEvents, stateEntry.MotionPressureAlarm ?
			new TimeValue(DatalogViewModel.AlarmTypes.PressureAlarm, time) : new TimeValue(time));

			SetAlarm(data.MagneticKeyPresent, stateEntry.MagneticKeyPresent ?
					new TimeValue(DatalogViewModel.AlarmTypes.MagneticKeyPresent, time) : new TimeValue(time));

			SetAlarm(data.MotionAlarmDetectionDisabled, stateEntry.MotionAlarmDetectionDisabled ?
					new TimeValue(DatalogViewModel.AlarmTypes.MotionAlarmDetectionDisabled, time) : new TimeValue(time));
		}

		private void ProcessStateEntryEvents(DateTime time, DatalogViewModel data, SlsLogStateEntry stateEntry)
		{
			// Only short-check and supply-voltage types produce events here. A later start or end
			// entry overwrites the earlier one within the same session.
			switch (stateEntry.Type)
			{
				case SlsLogEntry.SlsLogEntryType.ShortCheckStarted:
					data.ShortCheckStart = new TimeValue(time)
					{
						Value = (int)Pressure.FromBar(stateEntry.Pressure).To(_pressureScale)
					};
					break;

				case SlsLogEntry.SlsLogEntryType.ShortCheckCanceled:
					data.ShortCheckEnd = new TimeValue(time)
					{
						Value = (int)Pressure.FromBar(stateEntry.Pressure).To(_pressureScale)
					};
					data.ShortCheckResult = DatalogViewModel.ShortCheckResults.Canceled;
					break;

				case SlsLogEntry.SlsLogEntryType.ShortCheckFailed:
					data.ShortCheckEnd = new TimeValue(time)
					{
						Value = (int)Pressure.FromBar(stateEntry.Pressure).To(_pressureScale)
					};
					data.ShortCheckResult = DatalogViewModel.ShortCheckResults.Fail;
					break;

				case SlsLogEntry.SlsLogEntryType.ShortCheckSuccessful:
					data.ShortCheckEnd = new TimeValue(time)
					{
						Value = (int)Pressure.FromBar(stateEntry.Pressure).To(_pressureScale)
					};
					data.ShortCheckResult = DatalogViewModel.ShortCheckResults.Pass;
					break;

				case SlsLogEntry.SlsLogEntryType.SupplyVoltageTooLow:
					SetEvent(data.Warning, new TimeValue(DatalogViewModel.AlarmTypes.Warning, time)
					{
						AdditionalData = _resourceManager.GetString("SingleLineScoutLogSupplyVoltageTooLow")
					});
					break;
			}
		}

		/// <summary>
		/// Adds the event between two value-less points that TimeDelta stamps from the event time,
		/// giving three points per event. Error codes always convert to non-empty text, so only an
		/// empty resource string is skipped.
		/// </summary>
		private void SetEvent(ICollection<TimeValue> alarmList, TimeValue timeValue)
		{
			if (timeValue.AdditionalData.Equals(string.Empty))
			{
				return;
			}
			alarmList.Add(new TimeValue { TimeStamp = TimeDelta(timeValue.TimeStamp, true) });
			alarmList.Add(timeValue);
			alarmList.Add(new TimeValue { TimeStamp = TimeDelta(timeValue.TimeStamp, false) });
		}

		/// <summary>
		/// Keeps only the start and end of each run of equal values. With values 0@t1, 0@t2 and
		/// 0@t3, the third point moves the last stamp to t3, giving [0@t1, 0@t3]. Next, 1@t4
		/// differs and is added, and 1@t5 is added because the value before it is 0. Then 1@t6 just
		/// moves the last stamp to t6.
		/// </summary>
		private void SetAlarm(ICollection<TimeValue> alarmList, TimeValue timeValue)
		{
			if (alarmList.Count < 2)
			{
				alarmList.Add(timeValue);
				return;
			}
			if (!alarmList.Last().Value.Equals(timeValue.Value))
			{
				alarmList.Add(timeValue);
				return;
			}
			if (alarmList.Last().Value.Equals(alarmList.ElementAt(alarmList.Count - 2).Value))
			{
				alarmList.Last().TimeStamp = timeValue.TimeStamp;
				return;
			}
			alarmList.Add(timeValue);
		}

		/// <summary>
		/// SlsSession.RawBytes also uses these values to write the same number and size of
		/// management slots.
		/// </summary>
		public static readonly int NumberOfManagememtLogEntries = 2;
		public static readonly int LogEntrySizeInBytes = 20;
		private readonly ResourceManager _resourceManager = new ResourceManager("Elronex.AlphaControl.Properties.Resources",
				typeof(Resources).Assembly);

		private IEnumerable<SlsSession> Parse(IEnumerable<byte> log)
		{
			var logEntries = SplitToSublists(log).Select(x => SlsLogDataFactory.GetLogData(x)).ToList();

			logEntries.RemoveAll(x => x is SlsLogUnknownEntry);

			List<SlsLogData> sortedEntries = new List<SlsLogData>();

			// The log wraps around a run of invalid slots: entries after the last invalid slot
			// come first, then those before the first invalid slot. With invalid slots 4–6 of 0–9,
			// startIndex is 3 and endIndex is 7, so the order becomes 7, 8, 9, 0, 1, 2, 3.
			// Everything from the first to the last invalid slot is dropped. With no invalid slot,
			// First throws and ProcessLog's catch logs it.
			var startIndex = logEntries.IndexOf(logEntries.First(x => x is SlsLogInvalidEntry)) - 1;
			var endIndex = logEntries.IndexOf(logEntries.Last(x => x is SlsLogInvalidEntry)) + 1;

			sortedEntries.AddRange(logEntries.GetRange(endIndex, logEntries.Count - endIndex));
			sortedEntries.AddRange(logEntries.GetRange(0, startIndex + 1));

			// Entries before the first session start belong to no session and are cut. With no
			// session start at all, First throws.
			var first = sortedEntries.IndexOf(sortedEntries.First(x => x is SlsLogSessionStartEntry));
			sortedEntries = sortedEntries.GetRange(first, sortedEntries.Count - first);

			List<SlsSession> result = new List<SlsSession>();

			foreach (var sortedEntry in sortedEntries.OfType<SlsLogEntry>())
			{
				if (sortedEntry is SlsLogSessionStartEntry)
				{
					// Each session-start entry opens a new session stamped with the inherited
					// SerialNumber and Date, and the entries after it join that session.
					result.Add(new SlsSession(SerialNumber, Date));
				}

				if (result.Any())
				{
					result.Last().AddLogEntry(sortedEntry);
				}
			}

			return result;
		}

		/// <summary>
		/// Yields fixed 20-byte slices lazily from offset 0, so 200 bytes give ten slices.
		/// </summary>
		private IEnumerable<byte[]> SplitToSublists(IEnumerable<byte> source)
		{
			var src = source.ToArray();
			for (int i = 0; i < src.Count(); i += LogEntrySizeInBytes)
			{
				byte[] logEntry = new byte[LogEntrySizeInBytes];
				Array.Copy(src, i, logEntry, 0, LogEntrySizeInBytes);
				yield return logEntry;
			}
		}

		private void ProcessLogData(DatalogViewModel data)
		{
			// Under NFPA compliance, the warning threshold is half the maximum pressure, and the
			// alarm threshold is 25% or 35% by the inherited alarm setting. With MaxPressure 300
			// that gives 150, and 75 or 105. Other compliance modes leave the thresholds alone
			// here, which are set before compression and ProcessData.
			if (_compliance == PressureThresholdCompliance.Nfpa)
			{
				data.PressureWarningThreshold = (int)(data.MaxPressure * 0.5);
				switch (_alarmThreshold)
				{
					case PressureThresholdNfpaAlarm.Low:
						data.PressureAlarmThreshold = (data.MaxPressure * 25 / 100);
						break;

					case PressureThresholdNfpaAlarm.High:
						data.PressureAlarmThreshold = (data.MaxPressure * 35 / 100);
						break;
				}
			}

			CompressEvents(data);
			data.ProcessData();
		}

		/// <summary>
		/// Each listed event collection is replaced by the base Compress result. The Warning and
		/// ErrorAlarm lists that SetEvent fills, and the temperature points, are not compressed.
		/// </summary>
		private void CompressEvents(DatalogViewModel data)
		{
			data.RadioLink = Compress(data.RadioLink);
			data.EvacConfirm = Compress(data.EvacConfirm);
			data.Evacuation = Compress(data.Evacuation);
			data.LowBattery = Compress(data.LowBattery);
			data.ManualAlarm = Compress(data.ManualAlarm);
			data.LcdTempAlarm = Compress(data.LcdTempAlarm);
			data.LowAirAlarm = Compress(data.LowAirAlarm);
			data.MagneticKeyPresent = Compress(data.MagneticKeyPresent);
			data.MotionAlarm = Compress(data.MotionAlarm);
			data.MotionAlarmDetectionDisabled = Compress(data.MotionAlarmDetectionDisabled);
			data.PressureAlarmEvents = Compress(data.PressureAlarmEvents);
		}
	}
}

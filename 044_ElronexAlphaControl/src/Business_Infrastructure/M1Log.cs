/*
 * Decodes an M1 memory log binary into one view model per recorded session. ProcessLog takes a
 * fixed header, then a block of management entries (the first one supplies the serial number), and
 * passes the remaining bytes to Parse. Parse cuts the rest into 20-byte records, undoes the
 * circular write order and groups the records into sessions at each session-start record. Each
 * session then builds its name and team, its pressure, temperature and breathing-rate series, its
 * alarm, short-check and failure events, and its thresholds, and is compressed. _managementData is
 * set in ProcessLog before Parse runs, because every M1Session is constructed with it. Alarm
 * series are built through OpenCloseAlarm, SetEvent and ResetEvent, which all add points via
 * SetDataPoint.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Infrastructure;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Database.Models;
using Elronex.Library.Extensions;
using Elronex.Library.Measures;

namespace Elronex.AlphaControl.Business_Infrastructure
{
    /// <summary>
    /// Data, SerialNumber, Date, LogType, Logger, the scale and threshold settings, and the
    /// Compress, TimeDelta and PrepareLog helpers are not declared here and come from the
    /// CompressingDataLog base.
    /// </summary>
    public class M1Log : CompressingDataLog
    {
        #region Fields

        /// <summary>
        /// Holds a deferred LINQ query, not a list. Each enumeration (Any, First, and every
        /// M1Session constructor) splits the bytes again and builds new M1LogManagementDataEntry
        /// objects.
        /// </summary>
        private IEnumerable<M1LogManagementDataEntry> _managementData;

        /// <summary>
        /// Together with the entry size this gives a management block of 2 * 48 = 96 bytes, which
        /// sits directly after the header.
        /// </summary>
        public static readonly int NumberOfManagememtLogEntries = 2;

        public static readonly int ManagmementDataLogEntrySizeInBytes = 48;

        /// <summary>
        /// Size of one log record; any trailing bytes that do not fill a whole record are dropped
        /// by SplitToSublists.
        /// </summary>
        public static readonly int LogEntrySizeInBytes = 20;

        #endregion

        #region Constructor

        /// <summary>
        /// The public constructors supply a default repository factory or file reader for whichever
        /// dependency is not passed in, and all of them chain to the private constructor.
        /// </summary>
        public M1Log() : this(new DatabaseRepositoryFactory(), new FileImpl())
        {
        }

        public M1Log(IDatabaseRepositoryFactory datalogDbReproFactory) : this(datalogDbReproFactory, new FileImpl())
        {
        }

        public M1Log(IFileImpl fileReader) : this(new DatabaseRepositoryFactory(), fileReader)
        {
        }

        /// <summary>
        /// Fixes the log type to DatalogType.M1 for every instance.
        /// </summary>
        private M1Log(IDatabaseRepositoryFactory datalogDbReproFactory, IFileImpl logFileReader) : base(DatalogType.M1, datalogDbReproFactory, logFileReader)
        {
        }

        #endregion

        #region DatalogDecoder

        /// <summary>
        /// Returns false when PrepareLog rejects the binary or when any step of decoding throws;
        /// otherwise it appends the decoded sessions to Data and returns true.
        /// </summary>
        protected override bool ProcessLog(byte[] binary)
        {
            // Sessions are collected here and added to Data only after all of them have decoded,
            // so an exception partway through adds nothing from this binary.
            var logViewModels = new List<DatalogViewModel>();
            DatalogViewModel data = null;

            if (!PrepareLog(binary))
            {
                return false;
            }

            try
            {
                // 2 entries * 48 bytes = 96 bytes of management data.
                var managementDataLength = NumberOfManagememtLogEntries * ManagmementDataLogEntrySizeInBytes;
                var logHeader = new byte[63];
                // The first 63 bytes form the header. A binary shorter than that makes BlockCopy
                // throw, and the catch below returns false.
                Buffer.BlockCopy(binary, 0, logHeader, 0, 63);
                // Takes bytes 63 to 158 and keeps only complete 48-byte chunks, so a truncated
                // block yields fewer entries.
                _managementData = SplitToSublists(binary.Skip(63).Take(managementDataLength), ManagmementDataLogEntrySizeInBytes).Select(x => new M1LogManagementDataEntry(x));
                // When no complete management entry exists, SerialNumber keeps whatever value it
                // already had.
                if (_managementData.Any())
                    SerialNumber = _managementData.First().SerialNumber;
                // Log records start at byte 63 + 96 = 159.
                var parseResult = Parse(binary.Skip(63 + managementDataLength));

                foreach (var session in parseResult)
                {
                    data = new DatalogViewModel(LogType, session.SessionStart, SerialNumber) {SessionNumber = session.SessionId.ToString(CultureInfo.InvariantCulture), CpsMode = session.CpsMode};
                    // Name and team come first, then the pressure-based series, then the state
                    // alarms in time order, then the failures, and finally thresholds and
                    // compression. ProcessLogData must stay last so it sees every series built
                    // before it.
                    ProcessAdditionalEntries(session.LogEntries, data);
                    ProcessPressureAndTemperatureData(session, data);

                    var stateEntries = session.LogEntries.OrderBy(x => x.TimeStamp); //ensures global order by timestamp ordering
                    foreach (var logEntry in stateEntries)
                    {
                        var time = logEntry.TimeStamp;
                        // Entries that are not state entries pass through ProcessStateEntry
                        // without effect.
                        ProcessStateEntry(logEntry, time, data);
                    }

                    ProcessErrorEntries(session, data);
                    ProcessLogData(session, data);

                    // Attaches the session's own raw record bytes, not the whole binary.
                    data.SetBytes(session.RawBytes, 0, session.RawBytes.Length);
                    logViewModels.Add(data);
                }

                // Orders sessions so the newest start date comes first.
                Data.AddRange(logViewModels.OrderByDescending(x => x.StartDate).ToList());
            }
            catch (Exception ex)
            {
                // Only the exception message is logged; the stack trace is not kept.
                Logger.Error("Exception while decoding M1 memory log: {0}", ex.Message);
                return false;
            }
            // True is returned only when PrepareLog and decoding both succeeded.
            return true;
        }

        /// <summary>
        /// Reads only the state entries, sorted by timestamp. Pressure is converted from bar and
        /// temperature from Celsius into the configured scales, and both are truncated to int.
        /// </summary>
        private void ProcessPressureAndTemperatureData(M1Session session, DatalogViewModel data)
        {
            var pressureStateEntries = session.LogEntries.OfType<M1LogStateEntry>().OrderBy(x => x.TimeStamp);
            // Materialised because the pressure list is enumerated by AddPressureRecords and again
            // twice inside CalculateBreathingRate.
            var pressureTimeValues = pressureStateEntries.Select(y => new TimeValue {TimeStamp = y.TimeStamp, Value = (int) Pressure.FromBar(y.Pressure).To(_pressureScale)}).ToList();
            data.AddPressureRecords(pressureTimeValues);
            CalculateBreathingRate(session, data, pressureTimeValues);
            // Re-runs the sorted query over the state entries; it is enumerated once, by the loop
            // below.
            var temperatureValues = pressureStateEntries.Select(y => new TimeValue {TimeStamp = y.TimeStamp, Value = (int) Temperature.FromCelsius((decimal) y.Temperature).To(_temperatureScale)});
            foreach (var tempVal in temperatureValues)
            {
                data.Temperature.Add(tempVal);
            }
        }

        /// <summary>
        /// Skips leading zero pressures, adding a rate of 0 for each. After that, for each sample
        /// it computes (previous pressure - current pressure) * cylinder size per elapsed minute
        /// and stamps the result at the previous sample's time.
        /// </summary>
        private void CalculateBreathingRate(M1Session session, DatalogViewModel data, IEnumerable<TimeValue> pressureData)
        {
            List<TimeValue> breathingRateTimeValues = new List<TimeValue>();
            var previousPressure = 0;
            // The first interval is measured from the session start date.
            var previousTimestamp = data.StartDate;
            var cylinderCapacity = session.CylinderSize;
            var started = false;
            foreach (var timeValue in pressureData)
            {
                // Once a non-zero pressure has been seen, started stays true, so later zeros are
                // treated as ordinary samples.
                if (!started && (!timeValue.Value.HasValue || timeValue.Value.Value == 0))
                {
                    //trigger start
                    breathingRateTimeValues.Add(new TimeValue {TimeStamp = previousTimestamp, Value = 0});
                    previousPressure = 0;
                    previousTimestamp = timeValue.TimeStamp;
                }
                else
                {
                    started = true;
                    // Samples sharing a timestamp give a zero timespan. They add no point, but
                    // they still update the previous pressure and time.
                    var timespan = timeValue.TimeStamp - previousTimestamp;
                    var diffPressure = (previousPressure - timeValue.Value.Value) * cylinderCapacity;
                    if (timespan.TotalMinutes > 0)
                    {
                        //round to nearest 5
                        int breathRate = diffPressure.Equals(0) ? 0 : 5 * (int)System.Math.Round(diffPressure / timespan.TotalMinutes / 5);
                        breathingRateTimeValues.Add(new TimeValue(previousTimestamp) {Value = breathRate});
                    }
                    previousPressure = timeValue.Value.Value;
                    previousTimestamp = timeValue.TimeStamp;
                }
            }

            if (breathingRateTimeValues.Any())
            {
                // Safe to call Max here, because the breathing list can only be non-empty when the
                // pressure data had at least one sample.
                var lastTimestamp = pressureData.Max(x => x.TimeStamp);
                if (!breathingRateTimeValues.Any(y => y.TimeStamp.Equals(lastTimestamp)))
                {
                    // Closes the series with a 0 at the last sample time unless a point already
                    // sits there.
                    breathingRateTimeValues.Add(new TimeValue(lastTimestamp) {Value = 0});
                }
            }

            data.AddBreathingRateRecords(breathingRateTimeValues);
        }

        /// <summary>
        /// A name or team can span two tag entries. When the first tag by entry number is not
        /// terminated, the second tag's text is appended; any further tags are ignored.
        /// </summary>
        private void ProcessAdditionalEntries(List<M1LogEntry> logEntries, DatalogViewModel data)
        {
            var firstNameTagValues = logEntries.OfType<M1LogFireFighterNameTagEntry>().OrderBy(x => x.SessionEntryNumber);
            if (firstNameTagValues.Any())
            {
                var firstNameTag = firstNameTagValues.First();
                var secondNameTag = firstNameTagValues.Count() > 1 ? firstNameTagValues.ElementAt(1) : null;
                var firstName = firstNameTag.FireFighterName;
                if (!firstNameTag.IsTerminated && secondNameTag != null)
                {
                    firstName += secondNameTag.FireFighterName;
                }
                data.Name = firstName;
            }

            var teamValues = logEntries.OfType<M1LogTeamTagEntry>().OrderBy(x => x.SessionEntryNumber);
            if (teamValues.Any())
            {
                var firstTeamTag = teamValues.First();
                var secondTeamTag = teamValues.Count() > 1 ? teamValues.ElementAt(1) : null;
                var teamName = firstTeamTag.TeamName;
                if (!firstTeamTag.IsTerminated && secondTeamTag != null)
                {
                    teamName += secondTeamTag.TeamName;
                }
                data.TeamName = teamName;
            }
        }

        /// <summary>
        /// Walks the failure snapshots in the dictionary's enumeration order. Example: {3} at t1,
        /// {3,7} at t2 and {} at t3 open "3" at t1, close it at the edge before t2, open "3;7" at
        /// t2, and reset at t3.
        /// </summary>
        private void ProcessErrorEntries(M1Session session, DatalogViewModel data)
        {
            var activeFailures = GroupErrorsByTimestamp(session);
            for (var i = 0; i < activeFailures.Count; i++)
            {
                var element = activeFailures.ElementAt(i);

                if (element.Value.Any())
                {
                    //first close last open entry
                    if (i > 0 && data.ErrorAlarm.Any())
                    {
                        if (data.ErrorAlarm.Last().Value.HasValue)
                        {
                            SetEvent(data.ErrorAlarm, new TimeValue(DatalogViewModel.AlarmTypes.ErrorAlarm, TimeDelta(element.Key, true))
                                                              {AdditionalData = string.Join(";", activeFailures.ElementAt(i - 1).Value)});
                        }
                    }

                    //open
                    SetEvent(data.ErrorAlarm, new TimeValue(DatalogViewModel.AlarmTypes.ErrorAlarm, element.Key)
                                                      {AdditionalData = string.Join(";", activeFailures.ElementAt(i).Value)});
                }
                else
                {
                    // An empty snapshot means every failure has cleared. ResetEvent does nothing
                    // if no error point exists yet.
                    ResetEvent(data.ErrorAlarm, new TimeValue(element.Key));
                }
            }
        }

        /// <summary>
        /// Builds one snapshot of active failure codes per distinct timestamp. Each new snapshot
        /// starts as a copy of the last one, so codes carry forward until a NoFailure entry removes
        /// them.
        /// </summary>
        private static Dictionary<DateTime, List<uint>> GroupErrorsByTimestamp(M1Session session)
        {
            Dictionary<DateTime, List<uint>> activeFailures = new Dictionary<DateTime, List<uint>>();
            foreach (var failure in session.LogEntries.OfType<M1LogFailureReportedToUserEntry>())
            {
                //error list for timestamp not found -> add one
                if (!activeFailures.ContainsKey(failure.TimeStamp))
                {
                    // A new list is made so that editing this timestamp's codes leaves earlier
                    // snapshots unchanged.
                    var failureList = activeFailures.Any() ? activeFailures.Last().Value : new List<uint>();
                    activeFailures.Add(failure.TimeStamp, new List<uint>(failureList));
                }

                //process failure
                switch (failure.Failure)
                {
                    case FailureState.Failure:
                        if (!activeFailures[failure.TimeStamp].Contains(failure.FailureCode))
                        {
                            activeFailures[failure.TimeStamp].Add(failure.FailureCode);
                        }
                        break;
                    case FailureState.NoFailure:
                        if (activeFailures[failure.TimeStamp].Contains(failure.FailureCode))
                        {
                            activeFailures[failure.TimeStamp].Remove(failure.FailureCode);
                        }
                        break;
                    default:
                        // For any other failure state the snapshot has already been created as an
                        // unchanged copy; RemoveErrorEntriesWithNoChangeToPredecessor later drops
                        // it.
                        continue;
                }
            }
            RemoveErrorEntriesWithNoChangeToPredecessor(activeFailures);
            return activeFailures;
        }

        /// <summary>
        /// Keys are collected first and removed afterwards, because the dictionary cannot be
        /// changed while it is being enumerated. Each snapshot is compared with its original
        /// neighbour, so {3},{3},{3} keeps only the first.
        /// </summary>
        private static void RemoveErrorEntriesWithNoChangeToPredecessor(Dictionary<DateTime, List<uint>> activeFailures)
        {
            var unixmeals = new List<DateTime>();
            for (var i = 0; i < activeFailures.Count; i++)
            {
                if (i > 0 && activeFailures.ElementAt(i).Value.EqualsItems(activeFailures.ElementAt(i - 1).Value))
                {
                    unixmeals.Add(activeFailures.ElementAt(i).Key);
                }
            }

            foreach (var date in unixmeals)
            {
                activeFailures.Remove(date);
            }
        }


        /// <summary>
        /// Only state entries drive alarm series and short-check events.
        /// </summary>
        private void ProcessStateEntry(M1LogEntry log, DateTime time, DatalogViewModel data)
        {
            var stateEntry = log as M1LogStateEntry;
            if (stateEntry != null)
            {
                ProcessStateEntryAlarms(time, data, stateEntry);
                ProcessStateEntryEvents(time, data, stateEntry);
            }
        }

        /// <summary>
        /// Every state entry adds a point to every alarm series. The point carries an alarm type
        /// when the condition holds and no value otherwise, which lets OpenCloseAlarm detect
        /// transitions.
        /// </summary>
        private void ProcessStateEntryAlarms(DateTime time, DatalogViewModel data, M1LogStateEntry stateEntry)
        {
            // The radio link counts as active only when the connection is Connected and the link
            // state is not NoLink.
            OpenCloseAlarm(data.RadioLink, stateEntry.LrrConnection == LrrConnectionState.Connected && stateEntry.LrrLink != LrrLinkState.NoLink
                                              ? new TimeValue(DatalogViewModel.AlarmTypes.RadioLinkAlarm, time)
                                              : new TimeValue(time));
            OpenCloseAlarm(data.Evacuation, stateEntry.EvacuationAlarm == AlarmState.Alarm
                                                ? new TimeValue(DatalogViewModel.AlarmTypes.EvacuationAlarm, time)
                                                : new TimeValue(time));
            // Evacuation and its acknowledgement come from one field, so at most one of these two
            // series is active at a time.
            OpenCloseAlarm(data.EvacConfirm, stateEntry.EvacuationAlarm == AlarmState.AlarmAcknowledged
                                                 ? new TimeValue(DatalogViewModel.AlarmTypes.EvacConfirmedAlarm, time)
                                                 : new TimeValue(time));
            OpenCloseAlarm(data.LowBattery, stateEntry.BatteryAlarm != AlarmState.NoAlarm
                                                ? new TimeValue(DatalogViewModel.AlarmTypes.BatteryAlarm, time)
                                                : new TimeValue(time));
            OpenCloseAlarm(data.ManualAlarm, stateEntry.ManualAlarm != AlarmStateRemotelyConfirmable.NoAlarm
                                                 ? new TimeValue(DatalogViewModel.AlarmTypes.ManualAlarm, time)
                                                 : new TimeValue(time));
            // Both a plain alarm and a remotely confirmed alarm count as a motion alarm; the
            // pre-alarm is tracked as a separate series below.
            OpenCloseAlarm(data.MotionAlarm,
                stateEntry.MotionAlarm.IsIn(MotionAlarmState.Alarm, MotionAlarmState.AlarmRemotelyConfirmed) ? new TimeValue(DatalogViewModel.AlarmTypes.MotionAlarm, time) : new TimeValue(time));
            OpenCloseAlarm(data.MotionPreAlarm, stateEntry.MotionAlarm == MotionAlarmState.PreAlarm
                                                    ? new TimeValue(DatalogViewModel.AlarmTypes.MotionPreAlarm, time)
                                                    : new TimeValue(time));
            OpenCloseAlarm(data.PressureAlarmEvents, stateEntry.SystemPressureAlarm != SystemPressureAlarmState.NoAlarm
                                                         ? new TimeValue(DatalogViewModel.AlarmTypes.PressureAlarm, time)
                                                         : new TimeValue(time));
            // Key present is active for either key state; the next two series split out which of
            // the two it is.
            OpenCloseAlarm(data.MagneticKeyPresent,
                stateEntry.MagneticKey.IsIn(MagneticKeyState.KeyPresentMotionAlarmDetectionDisabledOtherAlarmsEnabled, MagneticKeyState.KeyPresentPiezoInMuteState) ? new TimeValue(DatalogViewModel.AlarmTypes.MagneticKeyPresent, time) : new TimeValue(time));
            OpenCloseAlarm(data.MotionAlarmDetectionDisabled, stateEntry.MagneticKey == MagneticKeyState.KeyPresentMotionAlarmDetectionDisabledOtherAlarmsEnabled
                                                                  ? new TimeValue(DatalogViewModel.AlarmTypes.MotionAlarmDetectionDisabled, time)
                                                                  : new TimeValue(time));
            OpenCloseAlarm(data.AcousticAlarmsDisabled, stateEntry.MagneticKey == MagneticKeyState.KeyPresentPiezoInMuteState
                                                            ? new TimeValue(DatalogViewModel.AlarmTypes.AcousticAlarmsDisabled, time)
                                                            : new TimeValue(time));
            OpenCloseAlarm(data.IncidentLocationStatus, stateEntry.IncidentLocationReached != IncidentLocationReachedState.IncidentLocationNotReached
                                                            ? new TimeValue(DatalogViewModel.AlarmTypes.IncidentLocationStatus, time)
                                                            : new TimeValue(time));
            OpenCloseAlarm(data.WithdrawalAlarm, stateEntry.WithdrawalAlarm != AlarmState.NoAlarm
                                                     ? new TimeValue(DatalogViewModel.AlarmTypes.WithdrawalAlarm, time)
                                                     : new TimeValue(time));
            OpenCloseAlarm(data.OverhaulAlarm, stateEntry.OverhaulAlarm != OverhaulAlarmState.NoAlarm
                                                   ? new TimeValue(DatalogViewModel.AlarmTypes.OverhaulAlarm, time)
                                                   : new TimeValue(time));
            OpenCloseAlarm(data.FreeFallAlarm, stateEntry.FreeFallAlarm != AlarmStateRemotelyConfirmable.NoAlarm
                                                   ? new TimeValue(DatalogViewModel.AlarmTypes.FreeFallAlarm, time)
                                                   : new TimeValue(time));
            OpenCloseAlarm(data.RemainingTimeALarm, stateEntry.RemainingTimeAlarm != AlarmState.NoAlarm
                                                        ? new TimeValue(DatalogViewModel.AlarmTypes.RemainingTimeAlarm, time)
                                                        : new TimeValue(time));
            OpenCloseAlarm(data.AltairConnection, stateEntry.AltairConnection == AltairConnectionState.Connected
                                                      ? new TimeValue(DatalogViewModel.AlarmTypes.AltairConnection, time)
                                                      : new TimeValue(time));
        }

        /// <summary>
        /// Records the pressure when a short check starts. Each ending type overwrites the end
        /// point and the result, so the last ending in time order wins; other entry types are
        /// ignored.
        /// </summary>
        private void ProcessStateEntryEvents(DateTime time, DatalogViewModel data, M1LogStateEntry stateEntry)
        {
            switch (stateEntry.Type)
            {
                case M1LogEntry.M1LogEntryType.ShortCheckStarted:
                    data.ShortCheckStart = new TimeValue(time) {Value = (int) Pressure.FromBar(stateEntry.Pressure).To(_pressureScale)};
                    break;
                case M1LogEntry.M1LogEntryType.ShortCheckCanceled:
                    data.ShortCheckEnd = new TimeValue(time) {Value = (int) Pressure.FromBar(stateEntry.Pressure).To(_pressureScale)};
                    data.ShortCheckResult = DatalogViewModel.ShortCheckResults.Canceled;
                    break;
                case M1LogEntry.M1LogEntryType.ShortCheckFailed:
                    data.ShortCheckEnd = new TimeValue(time) {Value = (int) Pressure.FromBar(stateEntry.Pressure).To(_pressureScale)};
                    data.ShortCheckResult = DatalogViewModel.ShortCheckResults.Fail;
                    break;
                case M1LogEntry.M1LogEntryType.ShortCheckSuccessful:
                    data.ShortCheckEnd = new TimeValue(time) {Value = (int) Pressure.FromBar(stateEntry.Pressure).To(_pressureScale)};
                    data.ShortCheckResult = DatalogViewModel.ShortCheckResults.Pass;
                    break;
            }
        }

        /// <summary>
        /// When the list is empty or its last point has no value, a valueless point stamped
        /// TimeDelta(time, true) is added first, so the event begins from an inactive step.
        /// </summary>
        private void SetEvent(ICollection<TimeValue> alarmList, TimeValue timeValue)
        {
            if (!alarmList.Any() || !alarmList.Last().Value.HasValue)
            {
                SetDataPoint(alarmList, new TimeValue
                                            {
                                                TimeStamp = TimeDelta(timeValue.TimeStamp, true)
                                            });
            }
            SetDataPoint(alarmList, timeValue);
        }

        /// <summary>
        /// When the last point is an active value above 0, that value is repeated with its
        /// AdditionalData at TimeDelta(time, true) before the valueless point is added. The
        /// repeated point is always typed ErrorAlarm, which matches its only caller.
        /// </summary>
        private void ResetEvent(ICollection<TimeValue> alarmList, TimeValue timeValue)
        {
            if (!alarmList.Any())
            {
                return;
            }

            if (alarmList.Last().Value.HasValue && alarmList.Last().Value > 0)
            {
                SetDataPoint(alarmList, new TimeValue(DatalogViewModel.AlarmTypes.ErrorAlarm, TimeDelta(timeValue.TimeStamp, true))
                {
                    AdditionalData = alarmList.Last().AdditionalData
                });
            }
            SetDataPoint(alarmList, timeValue);
        }

        /// <summary>
        /// At session end, an error still open is repeated at TimeDelta(endDate, true) and then
        /// closed at endDate. Nothing is added when the list is empty or already closed.
        /// </summary>
        private void FinishEvent(ICollection<TimeValue> alarmList, DateTime endDate)
        {
            if (!alarmList.Any())
            {
                return;
            }

            if (alarmList.Last().Value.HasValue)
            {
                SetDataPoint(alarmList, new TimeValue(DatalogViewModel.AlarmTypes.ErrorAlarm, TimeDelta(endDate, true))
                {
                    AdditionalData = alarmList.Last().AdditionalData
                });
                SetDataPoint(alarmList, new TimeValue(endDate));
            }
        }

        /// <summary>
        /// A point whose value or AdditionalData differs from the last point is appended. A repeat
        /// of the last point is appended once, forming a pair; later repeats move that pair's end
        /// timestamp instead. Example: A@1, A@2 gives a pair, and then A@3 moves the second point
        /// to 3.
        /// </summary>
        private void SetDataPoint(ICollection<TimeValue> alarmList, TimeValue timeValue)
        {
            if (!alarmList.Any() || !alarmList.Last().AreValueAndAdditionalDataEqual(timeValue))
            {
                AddDataPointIfNotAlreadyThere(alarmList, timeValue);
            }
            else
            {
                if (alarmList.Count > 1 && alarmList.Last().AreValueAndAdditionalDataEqual(alarmList.ElementAt(alarmList.Count-2)))
                {
                    alarmList.Last().TimeStamp = timeValue.TimeStamp;
                }
                else
                {
                    AddDataPointIfNotAlreadyThere(alarmList, timeValue);
                }
            }
        }

        /// <summary>
        /// An empty list takes the first point directly. An unchanged value extends the current run
        /// through SetDataPoint. A change inserts an edge point at TimeDelta(time, true), valueless
        /// when switching on and carrying the old value when switching off, and then adds the new
        /// point.
        /// </summary>
        private void OpenCloseAlarm(ICollection<TimeValue> alarmList, TimeValue timeValue)
        {
            if (alarmList.Any())
            {
                var lastValue = alarmList.Last();
                if (lastValue.Value == timeValue.Value)
                {
                    SetDataPoint(alarmList, timeValue);
                }
                else
                {
                    if (timeValue.Value.HasValue)
                    {
                        SetDataPoint(alarmList, new TimeValue(TimeDelta(timeValue.TimeStamp, true)));
                        SetDataPoint(alarmList, timeValue);
                    }
                    else
                    {
                        SetDataPoint(alarmList, new TimeValue(TimeDelta(timeValue.TimeStamp, true)) {Value = lastValue.Value, AdditionalData = lastValue.AdditionalData});
                        SetDataPoint(alarmList, timeValue);
                    }
                }
            }
            else
            {
                AddDataPointIfNotAlreadyThere(alarmList, timeValue);
            }
        }

        /// <summary>
        /// Skips a point when the list already holds one that Equals it.
        /// </summary>
        private static void AddDataPointIfNotAlreadyThere(ICollection<TimeValue> alarmList, TimeValue timeVal)
        {
            if (!alarmList.Any(x => x.Equals(timeVal)))
            {
                alarmList.Add(timeVal);
            }
        }


        /// <summary>
        /// Records the factory cannot classify are dropped before reordering, so they never count
        /// as gap markers or session entries.
        /// </summary>
        private IEnumerable<M1Session> Parse(IEnumerable<byte> log)
        {
            var logData = SplitToSublists(log, LogEntrySizeInBytes).Select(x => M1LogDataFactory.GetLogData(x)).ToList();
            logData.RemoveAll(x => x is M1LogUnknownEntry);
            // M1 writes sessions into memory in a circular fashion, we have to make some conversion to get sessions in right order.
            var logDataNewSorted = new List<M1LogData>();
            // The memory is written circularly; invalid entries mark the unwritten gap. Entries
            // after the last invalid one are the oldest, entries before the first invalid one the
            // newest, so the tail is placed before the head. If the log holds no invalid entry,
            // First throws and ProcessLog logs it and returns false.
            var firstErrorEntry = logData.IndexOf(logData.First(x => x is M1LogInvalidEntry)) - 1;
            // Example: 10 records with invalid entries at indexes 3 to 5 give firstErrorEntry 2
            // and lastErrorEntry 6, so the new order is records 6 to 9 followed by records 0 to 2.
            var lastErrorEntry = logData.IndexOf(logData.Last(x => x is M1LogInvalidEntry)) + 1;
            logDataNewSorted.AddRange(logData.GetRange(lastErrorEntry, logData.Count - lastErrorEntry));
            logDataNewSorted.AddRange(logData.GetRange(0, firstErrorEntry + 1));

            // Records before the first session start belong to a session whose start was
            // overwritten by the wrap, so they are dropped. With no session start at all, the log
            // holds no sessions.
            var firstSession = logDataNewSorted.FirstOrDefault(x => x is M1LogSessionStartEntry);
            if (firstSession == null) return new List<M1Session>();
            var firstSessionIndex = logDataNewSorted.IndexOf(firstSession);
            logDataNewSorted = logDataNewSorted.GetRange(firstSessionIndex, logDataNewSorted.Count - firstSessionIndex);

            var sessionList = new List<M1Session>();
            // Only M1LogEntry records are assigned to sessions; any other record kinds left after
            // sorting are skipped.
            foreach (var logRecord in logDataNewSorted.OfType<M1LogEntry>())
            {
                if (logRecord is M1LogSessionStartEntry)
                {
                    // Each session receives SerialNumber, Date and the management data, which is
                    // why ProcessLog sets these before calling Parse.
                    sessionList.Add(new M1Session(SerialNumber, Date, _managementData));
                }

                if (sessionList.Any())
                {
                    sessionList.Last().AddLogEntry(logRecord);
                }
            }
            return sessionList;
        }

        /// <summary>
        /// Yields only whole chunks, lazily. Example: 45 bytes with a size of 20 give two chunks,
        /// and the last 5 bytes are dropped.
        /// </summary>
        private IEnumerable<byte[]> SplitToSublists(IEnumerable<byte> source, int entrySize)
        {
            byte[] src = source.ToArray();
            for (int i = 0; i < src.Count(); i += entrySize)
            {
                if ((src.Count() - i) >= entrySize)
                {
                    var data = new byte[entrySize];
                    Array.Copy(src, i, data, 0, entrySize);
                    yield return data;
                }
            }
        }

        /// <summary>
        /// Thresholds change only under NFPA compliance. Example: MaxPressure 300 gives a warning
        /// of 150 and an alarm of 105 when set to High, or 75 otherwise. Under any other compliance
        /// the existing thresholds are kept.
        /// </summary>
        private void ProcessLogData(M1Session session, DatalogViewModel data)
        {
            if(_compliance == PressureThresholdCompliance.Nfpa)
            {
                data.PressureWarningThreshold = (int)(data.MaxPressure * 0.5);
                data.PressureAlarmThreshold = _alarmThreshold == PressureThresholdNfpaAlarm.High ? data.MaxPressure * 35 / 100 : data.MaxPressure * 25 / 100;
            }
            CompressEvents(session, data);

            data.ProcessData();
        }

        /// <summary>
        /// Each alarm series is replaced by its compressed form. ErrorAlarm is not compressed;
        /// instead it is closed at the session end if it is still open.
        /// </summary>
        private void CompressEvents(M1Session session, DatalogViewModel data)
        {
            data.RadioLink = Compress(data.RadioLink);
            data.EvacConfirm = Compress(data.EvacConfirm);
            data.Evacuation = Compress(data.Evacuation);
            data.LowBattery = Compress(data.LowBattery);
            data.ManualAlarm = Compress(data.ManualAlarm);
            data.MotionAlarm = Compress(data.MotionAlarm);
            data.MotionPreAlarm = Compress(data.MotionPreAlarm);
            data.PressureAlarmEvents = Compress(data.PressureAlarmEvents);
            data.MagneticKeyPresent = Compress(data.MagneticKeyPresent);
            data.MotionAlarmDetectionDisabled = Compress(data.MotionAlarmDetectionDisabled);
            data.WithdrawalAlarm = Compress(data.WithdrawalAlarm);
            data.IncidentLocationStatus = Compress(data.IncidentLocationStatus);
            data.OverhaulAlarm = Compress(data.OverhaulAlarm);
            data.FreeFallAlarm = Compress(data.FreeFallAlarm);
            data.RemainingTimeALarm = Compress(data.RemainingTimeALarm);
            data.AltairConnection = Compress(data.AltairConnection);
            data.AcousticAlarmsDisabled = Compress(data.AcousticAlarmsDisabled);
            FinishEvent(data.ErrorAlarm, session.SessionEnd);
        }


        /// <summary>
        /// Delegates to the base overload with the flag set to false.
        /// </summary>
        protected override bool ReadHeader(byte[] log)
        {
            return ReadHeader(log, false);
        }

        #endregion
    }
}

/*
 * Turns G1 datalog sessions into per-session DatalogViewModel entries, from a stored database
 * record, a file or a byte array. Each read path parses the bytes with G1RecordProcessor and hands
 * the sessions to AnalyzeLog. For each session, AnalyzeLog fills in pressure points, breathing
 * rate and one alarm series per event stream, then stores the session's raw block. The alarm
 * series are lists of TimeValue points. Points with no value act as gaps between alarm runs, and a
 * run still open at the end of the events is extended to the session's end time. The parsed
 * database is kept so that RefreshBreathingRate can recompute rates later.
 */
using MIVANOR.Datalog;
using ELRONEX.Datalog;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Database.Models;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.Library.Measures;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UtcTimeUnix = ELRONEX.UtcTimeUnix;

namespace Elronex.AlphaControl.Business_Infrastructure
{
    /// <summary>
    /// Adds the G1 event streams and unit conversion to the DataLogBase read paths; the results are
    /// appended to Data.
    /// </summary>
    public class G1Log : DataLogBase
    {
        /// <summary>
        /// Used to resolve the repository factory in ReadLog(Guid) and the global settings in the
        /// constructor.
        /// </summary>
        private readonly IServiceLocator _serviceLocator;
        /// <summary>
        /// The display unit comes from the global settings once, in the constructor, so every
        /// pressure value and threshold this instance produces uses that unit.
        /// </summary>
        private readonly PressureScale _pressureUnits;

        /// <summary>
        /// Reads files from disk through FileImpl; the other constructor takes an IFileImpl so file
        /// access can be replaced.
        /// </summary>
        public G1Log(IServiceLocator serviceLocator) : this(serviceLocator, new FileImpl()) { }

        public G1Log(IServiceLocator serviceLocator, IFileImpl logFileReader) : base(DatalogType.G1, logFileReader)
        {
            _serviceLocator = serviceLocator;
            // The settings mapper must be resolvable when the object is built, because the unit is
            // read here and not at each read.
            _pressureUnits = _serviceLocator.Resolve<IGlobalSettingMapper>().PressureScale;
        }

        /// <summary>
        /// Set by AnalyzeLog to the last parsed log; RefreshBreathingRate needs it and cannot run
        /// before a read.
        /// </summary>
        private RecordDatabase<IG1DatalogSession> _rawDatabase;
        public RecordDatabase<IG1DatalogSession> RawRecordDatabase => _rawDatabase;

        /// <summary>
        /// Returns false when there is no record with this id, or when parsing gave null; otherwise
        /// it analyzes the record and returns true.
        /// </summary>
        public override bool ReadLog(Guid id)
        {
            // The bottle sizes come from one repository and the record from another; each is
            // disposed before analysis starts.
            var dbFactory = _serviceLocator.Resolve<IDatabaseRepositoryFactory>();

            // Only NFPA bottle sizes are loaded, so a record whose BottleSizeId points to another
            // standard gets a null bottle and, as a result, no breathing rate.
            IList<BottleSize> bottleSizes;
            using (var repoBottleSize = dbFactory.CreateBottleSizeRepository())
                bottleSizes = repoBottleSize.Select(BottleStandard.NFPA).ToList();

            RecordDatabase<IG1DatalogSession> rawLog = null;
            BottleSize bottle = null;
            using (var dbRepo = dbFactory.CreateDatabaseRepository<DatalogRecord>())
            {
                // FirstOrDefault gives null for an unknown id, which leaves rawLog null and makes
                // the method return false.
                var rec = dbRepo.FirstOrDefault(x => x.ID.Equals(id));
                if (rec != null)
                {
                    LogType = rec.LogType;
                    rawLog = G1RecordProcessor.ParseLog(rec.Datalog);
                    bottle = bottleSizes.FirstOrDefault(b => b.ID.Equals(rec.BottleSizeId));
                }
            }

            if (rawLog == null)
                return false;

            AnalyzeLog(rawLog, bottle);

            // Stamps the record id onto every entry then in Data, including the ones AnalyzeLog
            // just added.
            Data?.ForEach(d => d.ID = id);

            return true;
        }

        /// <summary>
        /// The whole file is read into memory and handled by the byte overload.
        /// </summary>
        public override bool ReadLog(string filename, BottleSize bottleSize)
        {
            var rawData = _logFileReader.ReadAllBytes(filename);

            return ReadLog(rawData, bottleSize);
        }

        /// <summary>
        /// Returns true whatever the parsed content is; an empty log adds no entries to Data.
        /// </summary>
        public override bool ReadLog(byte[] bytes, BottleSize bottleSize)
        {
            var rawLog = G1RecordProcessor.ParseLog(bytes);
            AnalyzeLog(rawLog, bottleSize);

            return true;
        }

        /// <summary>
        /// Adds one open or close edge to an alarm series and returns openAlarm, so callers can
        /// store the result as their "run is open" flag. Opening on an empty list, or after a gap
        /// point, adds a gap point at TimeDelta(t, true) and then the alarm point at t. Closing
        /// always adds the alarm point at t and a gap point at TimeDelta(t, false), whether or not
        /// a run was open. Duplicate points are skipped.
        /// </summary>
        private bool OpenCloseAlarm(ICollection<TimeValue> alarmList, DatalogViewModel.AlarmTypes alarmType, EventData evt, bool openAlarm)
        {
            if (openAlarm)
            {
                // A leading gap is added only when the series is empty or already ends in a gap,
                // so a second open on a run that is already open adds no new gap.
                if (!alarmList.Any() || !alarmList.Last().Value.HasValue)
                    AddDataPointIfNotAlreadyThere(alarmList, new TimeValue { TimeStamp = TimeDelta(evt.TimeStamp, true) });
            }

            // When opening, the alarm point is added only if the previous step left the list
            // ending in a gap. When closing, it marks the end of the run at the event time.
            if (!openAlarm || (alarmList.Any() && !alarmList.Last().Value.HasValue))
                AddDataPointIfNotAlreadyThere(alarmList, new TimeValue(alarmType) { TimeStamp = evt.TimeStamp });

            if (!openAlarm)
                AddDataPointIfNotAlreadyThere(alarmList, new TimeValue { TimeStamp = TimeDelta(evt.TimeStamp, false) });

            return openAlarm;
        }

        /// <summary>
        /// Two points count as the same only when both timestamp and value match, so points of
        /// different alarm types at the same instant are all kept.
        /// </summary>
        private static void AddDataPointIfNotAlreadyThere(ICollection<TimeValue> alarmList, TimeValue timeVal)
        {
            if (!alarmList.Any(x => x.TimeStamp.Equals(timeVal.TimeStamp) && x.Value.Equals(timeVal.Value)))
                alarmList.Add(timeVal);
        }

        /// <summary>
        /// Draws one event as a short pulse: a leading gap, the alarm point and a trailing gap. If
        /// the list ends in a gap whose time is at or after the new leading gap, that gap is
        /// removed instead, so pulses close together join into one run rather than being split.
        /// </summary>
        private void OpenCloseAlarm(ICollection<TimeValue> alarmList, DatalogViewModel.AlarmTypes alarmType, DatalogEvent evt)
        {
            // DatalogEvent carries a Unix UTC time and not the DateTime used by EventData, so it
            // is converted first.
            var timestamp = FromUtcTime(evt.utcTime);

            if (alarmList.Any())
            {
                if (!alarmList.Last().Value.HasValue && alarmList.Last().TimeStamp >= TimeDelta(timestamp, true))
                    alarmList.Remove(alarmList.Last());
                else
                    alarmList.Add(new TimeValue { TimeStamp = TimeDelta(timestamp, true) });
            }
            else
            {
                alarmList.Add(new TimeValue { TimeStamp = TimeDelta(timestamp, true) });
            }

            var val = new TimeValue(alarmType) { TimeStamp = timestamp };
            if (alarmType == DatalogViewModel.AlarmTypes.ErrorAlarm)
            {
                // The event value is kept as four uppercase hex digits with zero padding, so 26
                // becomes "001A".
                val.AdditionalData = evt.value.ToString("X4");
            }
            alarmList.Add(val);
            // The trailing gap closes the pulse; the next call can remove it again to join the
            // pulses.
            alarmList.Add(new TimeValue { TimeStamp = TimeDelta(timestamp, false) });
        }

        /// <summary>
        /// Used for events that have no off state: the alarm is drawn from the event time to the
        /// session end. Repeated events add at most one end point, because duplicates are skipped.
        /// </summary>
        private void OpenAlarmToFinish(ICollection<TimeValue> alarmList, DatalogViewModel.AlarmTypes alarmType, EventData evt, IG1DatalogSession session)
        {
            AddDataPointIfNotAlreadyThere(alarmList, new TimeValue(alarmType) { TimeStamp = evt.TimeStamp });
            AddDataPointIfNotAlreadyThere(alarmList, new TimeValue(alarmType) { TimeStamp = session.EndTime });
        }

        /// <summary>
        /// Extends a run that is still open to the session end time; callers use it only when their
        /// flag says a run is open.
        /// </summary>
        private void FinishAlarm(ICollection<TimeValue> alarmList, DatalogViewModel.AlarmTypes alarmType, IG1DatalogSession session)
        {
            AddDataPointIfNotAlreadyThere(alarmList, new TimeValue(alarmType) { TimeStamp = session.EndTime });
        }

        public static DateTime FromUtcTime(UtcTimeUnix utcTime)
        {
            return new UnixTimeConverter().ToDateTime(utcTime);
        }

        /// <summary>
        /// Matches each entry in Data to a session by comparing SessionNumber with the
        /// invariant-culture session id, so entries from sessions no longer in _rawDatabase are
        /// skipped.
        /// </summary>
        public void RefreshBreathingRate()
        {
            foreach (var item in Data)
            {
                var session = _rawDatabase.Sessions().FirstOrDefault(s => item.SessionNumber.Equals(s.SessionId.ToString(CultureInfo.InvariantCulture)));
                if (session != null)
                    SetBreathingRate(session, item);
            }
        }

        /// <summary>
        /// Builds one DatalogViewModel per session and appends it to Data; earlier entries are not
        /// cleared.
        /// </summary>
        private void AnalyzeLog(RecordDatabase<IG1DatalogSession> log, BottleSize bottleSize)
        {
            _rawDatabase = log;

            foreach (var session in log.Sessions())
            {
                // The serial number and session id are formatted with the invariant culture, so
                // RefreshBreathingRate can match them the same way.
                var data = new DatalogViewModel(DatalogType.G1, session.StartTime, session.Config.serialNumber.ToString(CultureInfo.InvariantCulture))
                {
                    SessionNumber = session.SessionId.ToString(CultureInfo.InvariantCulture),
                    BottleSize = bottleSize
                };

                // Pressure points and breathing rate are set before ProcessData runs; the alarm
                // series are filled in after it.
                SetPressurePeriodics(session, data);
                SetBreathingRate(session, data);

                //Handle errors on start earlier
                data.ProcessData();

                //Error alarm
                SetErrorAlarmsAndLcdTempAlarms(session, data);
                // Each alarm series has its own method and target list, so their order here does
                // not change the points in any one series.
                SetPressureAlarmEvents(session, data);
                SetPressureDropAlarmEvents(session, data);
                SetEvacuactionAndEvacuationConfirmEvents(session, data);
                SetTemperatureAlarmEvents(session, data);
                SetLowBatteryEvents(session, data);
                SetManualAlarmEvents(session, data);
                SetMotionAlarmAndMotionPreAlarmEvents(session, data);
                using (var ms = session.ToBlock())
                {
                    // GetBuffer can return a buffer longer than the data written to the stream, so
                    // only the first ms.Length bytes are passed on.
                    var rawDatalog = ms.GetBuffer();
                    data.SetBytes(rawDatalog, 0, (int)ms.Length);
                }

                Data.Add(data);
            }
        }

        /// <summary>
        /// Goes through every event, not just one stream, and draws equipment faults and
        /// operational-limit events as pulses. Events without a purpose are skipped.
        /// </summary>
        private void SetErrorAlarmsAndLcdTempAlarms(IG1DatalogSession session, DatalogViewModel data)
        {
            foreach (var item in session.AllEvents)
            {
                if (!item.HasPurpose) continue;

                if(item.purpose == DatalogEvent.Purpose.PURPOSE_EQUIP_FAULT)
                {
                    OpenCloseAlarm(data.ErrorAlarm, DatalogViewModel.AlarmTypes.ErrorAlarm, item);
                }

                if (item.purpose == DatalogEvent.Purpose.PURPOSE_OPERATIONAL_LIMIT)
                {
                    OpenCloseAlarm(data.LcdTempAlarm, DatalogViewModel.AlarmTypes.LcdTempAlarm, item);
                }
            }
        }

        /// <summary>
        /// An empty rate list is still passed to the view model when there is no bottle size or no
        /// pressure sensor.
        /// </summary>
        private void SetBreathingRate(IG1DatalogSession session, DatalogViewModel data)
        {
            var breathingRates = new List<TimeValue>();
            if (data.BottleSize != null)
            {
                // Only the first pressure sensor in the config is used for the scale.
                var pressureSensor = session.Config.sensorInfo.FirstOrDefault(sensor => sensor.sensor.Equals(ELRONEX.Sensor.SensorInfo.SensorType.SENSOR_PRESSURE));
                if (pressureSensor != null)
                {
                    // The first rate interval starts at the session start with pressure 0, unless
                    // leading zero samples have already moved these values on.
                    double lastPressure = 0;
                    var lastTimeStamp = data.StartDate;

                    
                    // Liters per psi of drop. For example, a 1800 L bottle on a 4500 psi sensor
                    // gives 0.4.
                    var pressure2Liter = CalculateLiterRate(pressureSensor, data);

                    var cut = false;

                    // Points are sorted by time here because the rate is computed from consecutive
                    // differences. Leading samples of exactly 0 are treated as "not yet connected"
                    // and produce 0 rate points until the first non-zero reading sets cut, after
                    // which zeros are handled like any other value. Samples of the 9999 psi sensor
                    // error marker (-1 after Handle9999Psi) are passed over, as the pressure line
                    // leaves them out.
                    foreach (var item in GetPlotPoints(session).Where(point => !point.Value.Equals(-1)).OrderBy(point => point.TimeStamp).ToList())
                    {
                        if (!cut)
                        {
                            if (item.Value.Equals(0))
                            {
                                breathingRates.Add(new TimeValue { TimeStamp = lastTimeStamp, Value = 0 });
                                lastPressure = item.Value;
                                lastTimeStamp = item.TimeStamp;
                                continue;
                            }
                        }
                        cut = true;

                        // Two samples with the same timestamp give a zero deltaT: no rate point is
                        // added, but the last values still move on.
                        var deltaT = item.TimeStamp - lastTimeStamp;
                        // A drop in pressure gives a positive volume; a rise gives a negative one
                        // and so a negative rate.
                        var deltaP = (lastPressure - item.Value) * pressure2Liter;

                        if (deltaT.TotalMinutes > 0)
                        {
                            // The rate is rounded to the nearest multiple of 5 L/min. With 0.4
                            // L/psi, a 100 psi drop over 0.5 min gives 40 L, which is 80 L/min:
                            // 80/5 = 16, and 16 * 5 = 80. Math.Round uses midpoint-to-even by
                            // default, so 37.5 L/min gives 7.5, which rounds to 8, giving 40.
                            var lpm = deltaP.Equals(0) ? 0 : 5 * (int) Math.Round(deltaP / deltaT.TotalMinutes / 5);
                            // Each rate is placed at the start of its interval, so the plotted
                            // rate applies from the earlier sample onwards.
                            breathingRates.Add(new TimeValue(lastTimeStamp) { Value = lpm });
                        }

                        lastPressure = item.Value;
                        lastTimeStamp = item.TimeStamp;

                    }

                    if (breathingRates.Any())
                    {
                        // Repeats the last rate at the last sample's time, so the rate line
                        // reaches the end of the data.
                        breathingRates.Add(new TimeValue { TimeStamp = lastTimeStamp, Value = breathingRates.Last().Value });
                    }
                }
            }

            data.AddBreathingRateRecords(breathingRates);
        }

        /// <summary>
        /// Falls back to data.MaxPressure when the sensor reports no full scale. When both are 0 it
        /// returns 0, which makes every rate 0.
        /// </summary>
        private double CalculateLiterRate(ELRONEX.Sensor.SensorInfo pressureSensor, DatalogViewModel data)
        {
            // The full scale is cut down to an int before the division.
            int maxPsi = (int)pressureSensor.fullScale;
            if (maxPsi == 0)
                maxPsi = data.MaxPressure;

            return maxPsi != 0 ? data.BottleSize.VolumeLiter/maxPsi : 0;
        }

        private static void Handle9999Psi(List<PlotData> plotData)
        {
            // Values within 0.1 of 9999 are replaced by -1 in place. This works on the freshly
            // built list, so each call starts from the session's own values again.
            plotData.Where(d => Math.Abs(d.Value - 9999) < 0.1).ForEach(v=> v.Value =-1);
        }

        /// <summary>
        /// Builds a new list each time it is called; SetPressurePeriodics and SetBreathingRate each
        /// get their own copy.
        /// </summary>
        private static List<PlotData> GetPlotPoints(IG1DatalogSession session)
        {
            var plotPoints = session.PressurePeriodics.PlotPoints().ToList();
            Handle9999Psi(plotPoints);

            return plotPoints;
        }

        /// <summary>
        /// Pressure points are converted from psi to the display unit and rounded to int. The alarm
        /// and warning thresholds are derived from the sensor config.
        /// </summary>
        private void SetPressurePeriodics(IG1DatalogSession session, DatalogViewModel data)
        {            
            // Pressure.MinValue means no pressure sensor was found; in that case the thresholds on
            // data are left unchanged.
            Pressure alarmThreshold = Pressure.MinValue;
            Pressure warningThreshold = Pressure.MinValue;
            // When more than one pressure sensor is listed, the last one sets the thresholds.
            foreach (var item in session.Config.sensorInfo)
            {
                if (item.sensor == ELRONEX.Sensor.SensorInfo.SensorType.SENSOR_PRESSURE)
                {
                    var sensorFullscalePsi = item.fullScale;

                    // The thresholds are percentages of the full scale. For example, 4500 psi with
                    // redPercent 20 gives 900 psi, and with yellowPercent 50 gives 2250 psi.
                    alarmThreshold = Pressure.FromPsi(sensorFullscalePsi * item.redPercent * 0.01);
                    warningThreshold = Pressure.FromPsi(sensorFullscalePsi* item.yellowPercent*0.01);
                }
            }

            var plotPoints = GetPlotPoints(session);

            var values = new List<TimeValue>();
            // The -1 markers from Handle9999Psi are converted like any other sample, because this
            // loop does not filter them out.
            foreach (var item in plotPoints)
            {
                try
                {
                    values.Add(new TimeValue
                    {
                        TimeStamp = item.TimeStamp,
                        Value = Convert.ToInt32(Pressure.FromPsi(item.Value).To(_pressureUnits))
                    });
                }
                catch
                {
                    // When a conversion fails, a point with no value is added at the same
                    // timestamp, so the pressure line shows a gap there and the loop goes on.
                    values.Add(new TimeValue
                    {
                        TimeStamp = item.TimeStamp,
                        Value = null
                    });
                }
            }

            if (alarmThreshold != Pressure.MinValue)
            {
                data.PressureAlarmThreshold = Convert.ToInt32(alarmThreshold.To(_pressureUnits));
                data.PressureWarningThreshold = Convert.ToInt32(warningThreshold.To(_pressureUnits));
            }

            data.AddPressureRecords(values);
        }

        /// <summary>
        /// Draws the pressure-deficiency stream as separate runs, one per priority in use. At any
        /// time only the priority of the latest alarm-on event is drawn as open.
        /// </summary>
        private void SetPressureAlarmEvents(IG1DatalogSession session, DatalogViewModel data)
        {
            // The same priority list builds the mappings, filters the events and is used to close
            // the other runs, so all three stay consistent.
            var alarmPriosUsed = GetUsedAlarmPriorities();

            // Whether the run for each priority is currently open.
            var graphsOpened = new Dictionary<DatalogEvent.AlarmPriority, bool>();

            // The latest event seen for each priority. It carries over to later timestamp groups
            // until a new event for that priority replaces it; an EventData with a null Event
            // means none yet.
            var currentEventState = new Dictionary<DatalogEvent.AlarmPriority, EventData>();
            // This maps each priority in use to its alarm type and target list. Priorities 3 and 2
            // are always present, and 1 and 0 only under EN compliance.
            var alarmPrioTypeMappings = new Dictionary<DatalogEvent.AlarmPriority, Tuple<DatalogViewModel.AlarmTypes, List<TimeValue>>>();

            InitializeSetPressureAlarmEvents(alarmPriosUsed, data, alarmPrioTypeMappings, currentEventState, graphsOpened);

            // Events sharing a timestamp are handled together so that a set and a clear at the
            // same instant act as one state change. Events at a priority not in use are passed over.
            foreach (var groupedByTime in session.PressureDeficiencyEvents.Events.Where(x => x.Event != null && alarmPriosUsed.Contains(x.Event.alarmPriority)).GroupBy(x => x.TimeStamp))
            {
                // If one group has several events at the same priority, the last one wins.
                foreach (var item in groupedByTime)
                {
                    currentEventState[item.Event.alarmPriority] = item;
                }

                // Every known state is given the group's time, so a run closed because of this
                // group ends at this instant and not at the time of its own older event.
                foreach (var item in currentEventState.Where(x => x.Value.Event != null))
                {
                    item.Value.TimeStamp = groupedByTime.Key;
                }

                // When several priorities are in the on state, only the first one found is opened;
                // the others are closed at this time.
                if (currentEventState.Any(x => x.Value.Event != null && x.Value.Event.purpose == DatalogEvent.Purpose.PURPOSE_SENSOR_ALARM_ON))
                {
                    var kvp = currentEventState.First(x => x.Value.Event != null && x.Value.Event.purpose == DatalogEvent.Purpose.PURPOSE_SENSOR_ALARM_ON);
                    CloseOtherOpenedEventGraphs(kvp.Value, alarmPriosUsed, graphsOpened, alarmPrioTypeMappings);

                    // The open state is recorded under the priority key of the event that was
                    // opened.
                    graphsOpened[kvp.Key] = OpenCloseAlarm(alarmPrioTypeMappings[kvp.Value.Event.alarmPriority].Item2, alarmPrioTypeMappings[kvp.Value.Event.alarmPriority].Item1, kvp.Value, true);
                }
                else
                {
                    // ToList takes a copy, because the loop writes to graphsOpened while it runs.
                    foreach (var kvp in graphsOpened.Where(x => x.Value).ToList())
                    {
                        graphsOpened[kvp.Key] = OpenCloseAlarm(alarmPrioTypeMappings[kvp.Key].Item2, alarmPrioTypeMappings[kvp.Key].Item1, currentEventState[kvp.Key], false);
                    }
                }
            }

            // Runs that are still open after the last event are extended to the session end.
            foreach (var kvp in graphsOpened.Where(x => x.Value))
            {
                FinishAlarm(alarmPrioTypeMappings[kvp.Key].Item2, alarmPrioTypeMappings[kvp.Key].Item1, session);
            }
        }

        /// <summary>
        /// The setting is read through the static ServiceLocator.Instance on every call, not
        /// through the injected locator.
        /// </summary>
        private static List<DatalogEvent.AlarmPriority> GetUsedAlarmPriorities()
        {
            // EN compliance adds priorities 1 and 0 (the remaining-pressure bands) to the two
            // always tracked.
            var compliance = ServiceLocator.Instance.Resolve<IGlobalSettingMapper>().PressureThresholdCompliance
                .Equals(PressureThresholdCompliance.En);

            // The order of this list is the order in which the mapping and state dictionaries are
            // filled.
            var alarmPriosUsed = new List<DatalogEvent.AlarmPriority>
            {
                DatalogEvent.AlarmPriority.ALARM_PRIORITY_ALARM, DatalogEvent.AlarmPriority.ALARM_PRIORITY_WARNING
            };
            if (compliance)
            {
                alarmPriosUsed.Add(DatalogEvent.AlarmPriority.ALARM_PRIORITY_CAUTION);
                alarmPriosUsed.Add(DatalogEvent.AlarmPriority.ALARM_PRIORITY_NONE);
            }

            return alarmPriosUsed;
        }

        /// <summary>
        /// Fills the three per-priority dictionaries for just the priorities in use. They must
        /// start empty, because Add throws on a duplicate key.
        /// </summary>
        private static void InitializeSetPressureAlarmEvents(List<DatalogEvent.AlarmPriority> alarmPriosUsed, DatalogViewModel data, IDictionary<DatalogEvent.AlarmPriority, Tuple<DatalogViewModel.AlarmTypes, List<TimeValue>>> alarmPrioMappings, IDictionary<DatalogEvent.AlarmPriority, EventData> currentEventState, IDictionary<DatalogEvent.AlarmPriority, bool> eventGraphsOpened)
        {
            // The target lists are the view model's own lists, so points added through a mapping
            // end up in data.
            var allAlarmPrioMappings = new Dictionary<DatalogEvent.AlarmPriority, Tuple<DatalogViewModel.AlarmTypes, List<TimeValue>>>
            {
                { DatalogEvent.AlarmPriority.ALARM_PRIORITY_ALARM, new Tuple<DatalogViewModel.AlarmTypes, List<TimeValue>>(DatalogViewModel.AlarmTypes.LowAirAlarm, data.LowAirAlarm)},
                { DatalogEvent.AlarmPriority.ALARM_PRIORITY_WARNING, new Tuple<DatalogViewModel.AlarmTypes, List<TimeValue>>(DatalogViewModel.AlarmTypes.MediumPressureAlarm, data.MediumPressureAlarm)},
                { DatalogEvent.AlarmPriority.ALARM_PRIORITY_CAUTION,  new Tuple<DatalogViewModel.AlarmTypes, List<TimeValue>>(DatalogViewModel.AlarmTypes.RemainingPressureBelow75Percent, data.RemainingPressureBelow75Percent)},
                { DatalogEvent.AlarmPriority.ALARM_PRIORITY_NONE,  new Tuple<DatalogViewModel.AlarmTypes, List<TimeValue>>(DatalogViewModel.AlarmTypes.RemainingPressureOver75Percent, data.RemainingPressureOver75Percent)},
            };
            foreach (var item in alarmPriosUsed)
            {
                alarmPrioMappings.Add(item, new Tuple<DatalogViewModel.AlarmTypes, List<TimeValue>>(allAlarmPrioMappings[item].Item1, allAlarmPrioMappings[item].Item2));
                currentEventState.Add(item, new EventData());
                eventGraphsOpened.Add(item, false);
            }
        }


        /// <summary>
        /// Closes every other open priority at the time of the event being opened, so runs for
        /// different priorities don't overlap.
        /// </summary>
        private void CloseOtherOpenedEventGraphs(EventData evt, 
            List<DatalogEvent.AlarmPriority> alarmPriosUsed, 
            Dictionary<DatalogEvent.AlarmPriority, bool> eventGraphsOpened, 
            Dictionary<DatalogEvent.AlarmPriority, 
            Tuple<DatalogViewModel.AlarmTypes, List<TimeValue>>> alarmPrioTypeMappings)
        {
            foreach (var alarmPrio in alarmPriosUsed.Where(x => x != evt.Event.alarmPriority))
            {
                if (eventGraphsOpened[alarmPrio])
                {
                    // The close uses the opening event's time for every closed priority.
                    eventGraphsOpened[alarmPrio] = OpenCloseAlarm(alarmPrioTypeMappings[alarmPrio].Item2, alarmPrioTypeMappings[alarmPrio].Item1, evt, false);
                }
            }
        }

        /// <summary>
        /// Alarm-on opens a run; alarm-off and reset close it. A close with no open run still adds
        /// points through OpenCloseAlarm.
        /// </summary>
        private void SetPressureDropAlarmEvents(IG1DatalogSession session, DatalogViewModel data)
        {
            // Holds the result of the last open or close, so it is true only when the last handled
            // event opened a run.
            var finishAlarm = false;
            foreach (var datalogEvent in session.PressureRapidDropEvents.Events)
            {
                if (datalogEvent.Event.purpose == DatalogEvent.Purpose.PURPOSE_SENSOR_ALARM_ON)
                {
                    finishAlarm = OpenCloseAlarm(data.PressureDropAlarm, DatalogViewModel.AlarmTypes.PressureDropAlarm, datalogEvent, true);
                }
                else if (datalogEvent.Event.purpose == DatalogEvent.Purpose.PURPOSE_SENSOR_ALARM_OFF || datalogEvent.Event.purpose == DatalogEvent.Purpose.PURPOSE_ALARM_RESET)
                {
                    finishAlarm = OpenCloseAlarm(data.PressureDropAlarm, DatalogViewModel.AlarmTypes.PressureDropAlarm, datalogEvent, false);
                }
            }
            if (finishAlarm)
            {
                FinishAlarm(data.PressureDropAlarm, DatalogViewModel.AlarmTypes.PressureDropAlarm, session);
            }
        }

        /// <summary>
        /// Evacuation and its acknowledgement are drawn as two separate runs. A single
        /// external-alarm-off event closes whichever of them are open.
        /// </summary>
        private void SetEvacuactionAndEvacuationConfirmEvents(IG1DatalogSession session, DatalogViewModel data)
        {
            var finishEvaLog = false;
            var finishEvaConfirmLog = false;
            foreach (var datalogEvent in session.EvacuationEvents.Events)
            {
                // Events with any other purpose change neither run.
                if (datalogEvent.Event.purpose == DatalogEvent.Purpose.PURPOSE_EXTERNAL_ALARM_ON)
                {
                    finishEvaLog = OpenCloseAlarm(data.Evacuation, DatalogViewModel.AlarmTypes.EvacuationAlarm, datalogEvent, true);
                }
                else if (datalogEvent.Event.purpose == DatalogEvent.Purpose.PURPOSE_EXTERNAL_ALARM_ACKNOWLEDGED)
                {
                    finishEvaConfirmLog = OpenCloseAlarm(data.EvacConfirm, DatalogViewModel.AlarmTypes.EvacConfirmedAlarm, datalogEvent, true);
                }
                else if (datalogEvent.Event.purpose == DatalogEvent.Purpose.PURPOSE_EXTERNAL_ALARM_OFF)
                {
                    // The close is guarded by the flag, so an off event with no open run adds no
                    // points here.
                    if (finishEvaLog)
                    {
                        finishEvaLog = OpenCloseAlarm(data.Evacuation, DatalogViewModel.AlarmTypes.EvacuationAlarm, datalogEvent, false);
                    }
                    if (finishEvaConfirmLog)
                    {
                        finishEvaConfirmLog = OpenCloseAlarm(data.EvacConfirm, DatalogViewModel.AlarmTypes.EvacConfirmedAlarm, datalogEvent, false);
                    }
                }
            }
            // Each run that is still open is extended to the session end on its own.
            if (finishEvaLog)
            {
                FinishAlarm(data.Evacuation, DatalogViewModel.AlarmTypes.EvacuationAlarm, session);
            }
            if (finishEvaConfirmLog)
            {
                FinishAlarm(data.EvacConfirm, DatalogViewModel.AlarmTypes.EvacConfirmedAlarm, session);
            }
        }

        /// <summary>
        /// Only battery-low events are used; each one opens a run that lasts until the session end.
        /// </summary>
        private void SetLowBatteryEvents(IG1DatalogSession session, DatalogViewModel data)
        {
            foreach (var datalogEvent in session.BatteryEvents.Events.Where(x => x.Event.purpose == DatalogEvent.Purpose.PURPOSE_BATTERY_LOW))
            {
                OpenAlarmToFinish(data.LowBattery, DatalogViewModel.AlarmTypes.BatteryAlarm, datalogEvent, session);
            }
        }

        /// <summary>
        /// Uses the same on, off and reset handling as the pressure-drop and manual alarms, but
        /// writes into the temperature series.
        /// </summary>
        private void SetTemperatureAlarmEvents(IG1DatalogSession session, DatalogViewModel data)
        {
            var finishAlarm = false;
            foreach (var datalogEvent in session.TemperatureEvents.Events)
            {
                if (datalogEvent.Event.purpose == DatalogEvent.Purpose.PURPOSE_SENSOR_ALARM_ON)
                {
                    finishAlarm = OpenCloseAlarm(data.TemperatureAlarm, DatalogViewModel.AlarmTypes.TemperatureAlarm, datalogEvent, true);
                }
                else if (datalogEvent.Event.purpose == DatalogEvent.Purpose.PURPOSE_SENSOR_ALARM_OFF || datalogEvent.Event.purpose == DatalogEvent.Purpose.PURPOSE_ALARM_RESET)
                {
                    finishAlarm = OpenCloseAlarm(data.TemperatureAlarm, DatalogViewModel.AlarmTypes.TemperatureAlarm, datalogEvent, false);
                }
            }
            if (finishAlarm)
            {
                FinishAlarm(data.TemperatureAlarm, DatalogViewModel.AlarmTypes.TemperatureAlarm, session);
            }
        }

        /// <summary>
        /// Priority-alarm events open the motion alarm and priority-warning events open the
        /// pre-alarm. A reset closes only one of the two.
        /// </summary>
        private void SetMotionAlarmAndMotionPreAlarmEvents(IG1DatalogSession session, DatalogViewModel data)
        {
            bool finishMotionAlarm = false;
            bool finishPreMotionAlarm = false;

            foreach (var datalogEvent in session.MotionAlarmEvents.Events)
            {
                // The pre-alarm is closed first, so the motion alarm starts where the pre-alarm
                // ends.
                if (datalogEvent.Event.purpose == DatalogEvent.Purpose.PURPOSE_SENSOR_ALARM_ON && datalogEvent.Event.alarmPriority == DatalogEvent.AlarmPriority.ALARM_PRIORITY_ALARM)
                {
                    if (finishPreMotionAlarm)
                    {
                        finishPreMotionAlarm = OpenCloseAlarm(data.MotionPreAlarm, DatalogViewModel.AlarmTypes.MotionPreAlarm, datalogEvent, false);
                    }

                    finishMotionAlarm = OpenCloseAlarm(data.MotionAlarm, DatalogViewModel.AlarmTypes.MotionAlarm, datalogEvent, true);
                }
                else if (datalogEvent.Event.purpose == DatalogEvent.Purpose.PURPOSE_ALARM_RESET)
                {
                    // When the pre-alarm is open, a reset closes only the pre-alarm, and any open
                    // motion-alarm run is left without an end point.
                    if (finishPreMotionAlarm)
                    {
                        // special case where the pre alarm is longer as the motion alarm is reverted
                        finishPreMotionAlarm = OpenCloseAlarm(data.MotionPreAlarm, DatalogViewModel.AlarmTypes.MotionPreAlarm, datalogEvent, false);
                    }
                    else
                    {
                        // The close is not guarded by finishMotionAlarm, so a reset with no open
                        // motion run still adds close points.
                        OpenCloseAlarm(data.MotionAlarm, DatalogViewModel.AlarmTypes.MotionAlarm, datalogEvent, false);
                    }

                    // Cleared on every reset, so the motion alarm is not extended to the session
                    // end afterwards.
                    finishMotionAlarm = false;
                }
                else if (datalogEvent.Event.purpose == DatalogEvent.Purpose.PURPOSE_SENSOR_ALARM_ON && datalogEvent.Event.alarmPriority == DatalogEvent.AlarmPriority.ALARM_PRIORITY_WARNING)
                {
                    // took special care of the overlapping
                    finishPreMotionAlarm = OpenCloseAlarm(data.MotionPreAlarm, DatalogViewModel.AlarmTypes.MotionPreAlarm, datalogEvent, true);
                }
            }

            // Only runs still flagged as open after the last event are extended to the session
            // end.
            if (finishMotionAlarm)
            {
                FinishAlarm(data.MotionAlarm, DatalogViewModel.AlarmTypes.MotionAlarm, session);
            }
            if (finishPreMotionAlarm)
            {
                FinishAlarm(data.MotionPreAlarm, DatalogViewModel.AlarmTypes.MotionPreAlarm, session);
            }
        }

        /// <summary>
        /// Uses the same on, off and reset handling as the pressure-drop and temperature alarms,
        /// but writes into the manual-alarm series.
        /// </summary>
        private void SetManualAlarmEvents(IG1DatalogSession session, DatalogViewModel data)
        {
            var finishAlarm = false;
            foreach (var datalogEvent in session.ManualAlarmEvents.Events)
            {
                if (datalogEvent.Event.purpose == DatalogEvent.Purpose.PURPOSE_SENSOR_ALARM_ON)
                {
                    finishAlarm = OpenCloseAlarm(data.ManualAlarm, DatalogViewModel.AlarmTypes.ManualAlarm, datalogEvent, true);
                }
                else if (datalogEvent.Event.purpose == DatalogEvent.Purpose.PURPOSE_SENSOR_ALARM_OFF || datalogEvent.Event.purpose == DatalogEvent.Purpose.PURPOSE_ALARM_RESET)
                {
                    finishAlarm = OpenCloseAlarm(data.ManualAlarm, DatalogViewModel.AlarmTypes.ManualAlarm, datalogEvent, false);
                }
            }
            // A run opened by the last on event and never closed stays open until the session end.
            if (finishAlarm)
            {
                FinishAlarm(data.ManualAlarm, DatalogViewModel.AlarmTypes.ManualAlarm, session);
            }
        }
    }
}

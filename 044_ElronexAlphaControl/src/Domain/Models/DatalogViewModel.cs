/*
 * Holds one device datalog for display: identity fields, raw log bytes, temperature readings, one
 * event list per alarm type, and pressure and breathing-rate readings split into chart series.
 * Pressure records are sorted and each reading is classed as normal, warning or alarm against two
 * thresholds that the constructor reads from global settings. At each change of class, a point at
 * the threshold is interpolated in time so adjacent series meet, and every run in a series is
 * bracketed by null-valued markers one second before and after. Breathing-rate records are split
 * the same way into in-range and cut-off series. ProcessData must run after the series and events
 * are filled, since it sets the last timestamp that Duration, EndDate and ToString depend on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elronex.AlphaControl.Domain.Mapper;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Database.Models;
using Elronex.Library;

namespace Elronex.AlphaControl.Domain.Models
{
    [System.Diagnostics.DebuggerDisplay("StartDate = {StartDate}, Name = {Name}")]
    public class DatalogViewModel : IModelView
    {
        /// <summary>
        /// Breathing rates outside -5..250 inclusive count as cut-off: 251 or -6 go to
        /// CutOffBreathingRate, while 250 and -5 stay in BreathingRate.
        /// </summary>
        public const int MinBreathingRateInDiagram = -5;
        public const int MaxBreathingRateInDiagram = 250;
        public const int BreathinRateScaling = 5;

        #region private members
        /// <summary>
        /// Latest timestamp across all series and event lists, set only by ProcessData; until then
        /// it holds default(DateTime), so Duration falls back to 1.
        /// </summary>
        private DateTime _lastEntry;
        /// <summary>
        /// Starts as an empty array so Bytes never returns null before SetBytes runs.
        /// </summary>
        private byte[] _logBytes = new byte[0];
        private readonly int AlarmTypeCount = Enum.GetValues(typeof(AlarmTypes)).Length;
        /// <summary>
        /// The constructor adds a key for every AlarmTypes value, so the named list properties
        /// below can index it without a missing-key check.
        /// </summary>
        private readonly Dictionary<AlarmTypes, List<TimeValue>> _events = new Dictionary<AlarmTypes, List<TimeValue>>();
        /// <summary>
        /// Numbering starts at 1 with no 0 member, so default(AlarmTypes) is not a key of _events.
        /// </summary>
        public enum AlarmTypes
        {
            RemainingPressureOver75Percent = 1,
            RemainingPressureBelow75Percent = 2,
            MediumPressureAlarm = 3,
            LowAirAlarm = 4,
            PressureDropAlarm = 5,
            RemainingTimeAlarm = 6,
            PressureAlarm = 7,
            MotionPreAlarm = 8,
            MotionAlarm = 9,
            ManualAlarm = 10,
            FreeFallAlarm = 11,
            EvacuationAlarm = 12,
            EvacConfirmedAlarm = 13,
            WithdrawalAlarm = 14,
            TemperatureAlarm = 15,
            LcdTempAlarm = 16,
            OverhaulAlarm = 17,
            BatteryAlarm = 18,
            ErrorAlarm = 19,
            Warning = 20,
            Info = 21,
            MagneticKeyPresent = 22,
            MotionAlarmDetectionDisabled = 23,
            AcousticAlarmsDisabled = 24,
            AltairConnection = 25,
            RadioLinkAlarm = 26,
            IncidentLocationStatus = 27
        }
        /// <summary>
        /// Class of a pressure reading against the two thresholds; Unset stands for a missing
        /// previous point or a reading without a value, and makes the next valued reading open a
        /// fresh run.
        /// </summary>
        private enum LastType
        {
            Normal,
            Warning,
            Alarm,
            Unset
        }
        #endregion

        #region public members
        public Guid ID { get; set; }
        public BottleSize BottleSize { get; set; }
        public DateTime StartDate { get; private set; }
        public string InternalSerialNumber { get; private set; }
        public string SerialNumber
        {
            get
            {
                // For G1 logs a decimal serial is shown as eight uppercase hex digits, so "255"
                // becomes "000000FF"; other log types, or text that does not parse as an unsigned
                // 32-bit number, pass through unchanged.
                var serial = InternalSerialNumber;
                if (LogType == DatalogType.G1 && UInt32.TryParse(InternalSerialNumber, out uint serialNumber))
                {
                    serial = serialNumber.ToString("X8");
                }
                return serial;
            }
        }
        public DatalogType LogType { get; private set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string TaskName { get; set; }
        public string DepartmentId { get; set; }
        public string StationId { get; set; }
        public string SessionNumber { get; set; }
        public DateTime EndDate
        {
            get
            {
                // Because Duration is whole minutes and at least 1, EndDate is a whole number of
                // minutes after StartDate and at least one minute later.
                return StartDate.AddMinutes(Duration);
            }
        }
        public int Duration
        {
            get
            {
                // The cast truncates toward zero: StartDate 10:00:00 and _lastEntry 10:12:31 give
                // 12. Anything under one minute, including the unset value before ProcessData, is
                // raised to 1.
                var min = (int)(_lastEntry - StartDate).TotalMinutes;
                return min < 1 ? 1 : min;
            }
        }
        public string Name { get; set; }
        public string TeamName { get; set; }
        public string TagUser { get; set; }

        public int MaxTemperature
        {
            get
            {
                // Only readings with a value count, so when all values are null, 0 is returned
                // instead of running Max on an empty sequence.
                if (!Temperature.Any(x => x.Value.HasValue))
                {
                    return 0;
                }
                return Temperature.Where(x => x.Value.HasValue).Select(x => x.Value.Value).Max();
            }
        }

        public int MaxPressure
        {
            get
            {
                // The three series hold the readings, the interpolated threshold points and the
                // null-valued markers; the markers are filtered out below before Max.
                var data = PressureNormal.Union(PressureWarning).Union(PressureAlarm);

                if (!data.Any())
                {
                    return 0;
                }
                return data.Where(x => x.Value.HasValue).Select(x => x.Value.Value).Max();
            }
        }

        public int AlphaMitterID { get; set; }

        /// <summary>
        /// Filled by callers; here only its timestamps and values are read, by MaxTemperature and
        /// ProcessData.
        /// </summary>
        public List<TimeValue> Temperature { get; set; }
        /// <summary>
        /// Each pressure series holds runs of points bracketed by null-valued markers;
        /// SetPressureGraphsDataPoints rebuilds all three together.
        /// </summary>
        public List<TimeValue> PressureNormal { get; set; }
        public List<TimeValue> PressureWarning { get; set; }
        public List<TimeValue> PressureAlarm { get; set; }
        /// <summary>
        /// BreathingRate holds readings within -5..250 (or without a value) and CutOffBreathingRate
        /// the rest; both are rebuilt together by SetBreathingRateGraphsDataPoints.
        /// </summary>
        public List<TimeValue> BreathingRate { get; set; }
        public List<TimeValue> CutOffBreathingRate { get; set; }
        /// <summary>
        /// Thresholds in the configured pressure scale: a reading below PressureAlarmThreshold is
        /// alarm, below PressureWarningThreshold is warning, otherwise normal.
        /// </summary>
        public int PressureWarningThreshold { get; set; }
        public int PressureAlarmThreshold { get; set; }
        public TimeValue ShortCheckStart { get; set; }
        public TimeValue ShortCheckEnd { get; set; }
        public ShortCheckResults ShortCheckResult { get; set; }
        public bool CpsMode { get; set; }
        /// <summary>
        /// Returns the live dictionary, so lists changed through it are the same lists the named
        /// properties below return and ProcessData reads.
        /// </summary>
        public Dictionary<AlarmTypes, List<TimeValue>> Events
        {
            get
            {
                return _events;
            }
        }
        /// <summary>
        /// Each named list property reads or replaces one entry of _events; assigning a list swaps
        /// the dictionary entry, so a list fetched earlier is no longer the one stored.
        /// </summary>
        public List<TimeValue> RadioLink
        {
            get
            {
                return _events[AlarmTypes.RadioLinkAlarm];
            }
            set
            {
                _events[AlarmTypes.RadioLinkAlarm] = value;
            }
        }
        public List<TimeValue> EvacConfirm
        {
            get
            {
                return _events[AlarmTypes.EvacConfirmedAlarm];
            }
            set
            {
                _events[AlarmTypes.EvacConfirmedAlarm] = value;
            }
        }
        public List<TimeValue> Evacuation
        {
            get
            {
                return _events[AlarmTypes.EvacuationAlarm];
            }
            set
            {
                _events[AlarmTypes.EvacuationAlarm] = value;
            }
        }
        public List<TimeValue> TemperatureAlarm
        {
            get
            {
                return _events[AlarmTypes.TemperatureAlarm];
            }
            set
            {
                _events[AlarmTypes.TemperatureAlarm] = value;
            }
        }
        public List<TimeValue> LowBattery
        {
            get
            {
                return _events[AlarmTypes.BatteryAlarm];
            }
            set
            {
                _events[AlarmTypes.BatteryAlarm] = value;
            }
        }
        public List<TimeValue> ManualAlarm
        {
            get
            {
                return _events[AlarmTypes.ManualAlarm];
            }
            set
            {
                _events[AlarmTypes.ManualAlarm] = value;
            }
        }
        public List<TimeValue> MotionAlarm
        {
            get
            {
                return _events[AlarmTypes.MotionAlarm];
            }
            set
            {
                _events[AlarmTypes.MotionAlarm] = value;
            }
        }
        public List<TimeValue> MotionPreAlarm
        {
            get
            {
                return _events[AlarmTypes.MotionPreAlarm];
            }
            set
            {
                _events[AlarmTypes.MotionPreAlarm] = value;
            }
        }
        public List<TimeValue> MediumPressureAlarm
        {
            get
            {
                return _events[AlarmTypes.MediumPressureAlarm];
            }
            set
            {
                _events[AlarmTypes.MediumPressureAlarm] = value;
            }
        }
        public List<TimeValue> LowAirAlarm
        {
            get
            {
                return _events[AlarmTypes.LowAirAlarm];
            }
            set
            {
                _events[AlarmTypes.LowAirAlarm] = value;
            }
        }
        public List<TimeValue> PressureDropAlarm
        {
            get
            {
                return _events[AlarmTypes.PressureDropAlarm];
            }
            set
            {
                _events[AlarmTypes.PressureDropAlarm] = value;
            }
        }
        public List<TimeValue> ErrorAlarm
        {
            get
            {
                return _events[AlarmTypes.ErrorAlarm];
            }
            set
            {
                _events[AlarmTypes.ErrorAlarm] = value;
            }
        }
        public List<TimeValue> LcdTempAlarm
        {
            get
            {
                return _events[AlarmTypes.LcdTempAlarm];
            }
            set
            {
                _events[AlarmTypes.LcdTempAlarm] = value;
            }
        }
        /// <summary>
        /// This is the event list for AlarmTypes.PressureAlarm, a different list from the
        /// PressureAlarm chart series above.
        /// </summary>
        public List<TimeValue> PressureAlarmEvents
        {
            get
            {
                return _events[AlarmTypes.PressureAlarm];
            }
            set
            {
                _events[AlarmTypes.PressureAlarm] = value;
            }
        }
        public List<TimeValue> MagneticKeyPresent
        {
            get
            {
                return _events[AlarmTypes.MagneticKeyPresent];
            }
            set
            {
                _events[AlarmTypes.MagneticKeyPresent] = value;
            }
        }
        public List<TimeValue> MotionAlarmDetectionDisabled
        {
            get
            {
                return _events[AlarmTypes.MotionAlarmDetectionDisabled];
            }
            set
            {
                _events[AlarmTypes.MotionAlarmDetectionDisabled] = value;
            }
        }
        public List<TimeValue> Warning
        {
            get
            {
                return _events[AlarmTypes.Warning];
            }
            set
            {
                _events[AlarmTypes.Warning] = value;
            }
        }
        public List<TimeValue> Info
        {
            get
            {
                return _events[AlarmTypes.Info];
            }
            set
            {
                _events[AlarmTypes.Info] = value;
            }
        }
        public List<TimeValue> RemainingPressureOver75Percent
        {
            get
            {
                return _events[AlarmTypes.RemainingPressureOver75Percent];
            }
            set
            {
                _events[AlarmTypes.RemainingPressureOver75Percent] = value;
            }
        }
        public List<TimeValue> RemainingPressureBelow75Percent
        {
            get
            {
                return _events[AlarmTypes.RemainingPressureBelow75Percent];
            }
            set
            {
                _events[AlarmTypes.RemainingPressureBelow75Percent] = value;
            }
        }
        public List<TimeValue> FreeFallAlarm
        {
            get
            {
                return _events[AlarmTypes.FreeFallAlarm];
            }
            set
            {
                _events[AlarmTypes.FreeFallAlarm] = value;
            }
        }
        public List<TimeValue> RemainingTimeALarm
        {
            get
            {
                return _events[AlarmTypes.RemainingTimeAlarm];
            }
            set
            {
                _events[AlarmTypes.RemainingTimeAlarm] = value;
            }
        }
        public List<TimeValue> IncidentLocationStatus
        {
            get
            {
                return _events[AlarmTypes.IncidentLocationStatus];
            }
            set
            {
                _events[AlarmTypes.IncidentLocationStatus] = value;
            }
        }
        public List<TimeValue> WithdrawalAlarm
        {
            get
            {
                return _events[AlarmTypes.WithdrawalAlarm];
            }
            set
            {
                _events[AlarmTypes.WithdrawalAlarm] = value;
            }
        }
        public List<TimeValue> OverhaulAlarm
        {
            get
            {
                return _events[AlarmTypes.OverhaulAlarm];
            }
            set
            {
                _events[AlarmTypes.OverhaulAlarm] = value;
            }
        }

        public List<TimeValue> AltairConnection
        {
            get
            {
                return _events[AlarmTypes.AltairConnection];
            }
            set
            {
                _events[AlarmTypes.AltairConnection] = value;
            }
        }

        public List<TimeValue> AcousticAlarmsDisabled
        {
            get
            {
                return _events[AlarmTypes.AcousticAlarmsDisabled];
            }
            set
            {
                _events[AlarmTypes.AcousticAlarmsDisabled] = value;
            }
        }
        /// <summary>
        /// Returns the stored array itself rather than a copy.
        /// </summary>
        public byte[] Bytes
        {
            get
            {
                return _logBytes;
            }
        }
        #endregion

        public enum ShortCheckResults
        {
            Pass,
            Fail,
            Canceled,
            Unset
        }

        /// <summary>
        /// Every list starts empty and each AlarmTypes value gets its own event list. Both
        /// thresholds are read through the service locator, so IGlobalSettingMapper must be
        /// resolvable before any instance is created.
        /// </summary>
        public DatalogViewModel(DatalogType logType, DateTime startDate, string serialNumber)
        {
            LogType = logType;
            StartDate = startDate;
            InternalSerialNumber = serialNumber;
            ShortCheckResult = ShortCheckResults.Unset;
            Temperature = new List<TimeValue>();
            PressureNormal = new List<TimeValue>();
            PressureWarning = new List<TimeValue>();
            PressureAlarm = new List<TimeValue>();

            BreathingRate = new List<TimeValue>();
            CutOffBreathingRate = new List<TimeValue>();

            foreach (AlarmTypes t in Enum.GetValues(typeof(AlarmTypes)).Cast<AlarmTypes>())
            {
                _events.Add(t, new List<TimeValue>());
            }

            ShortCheckResult = ShortCheckResults.Unset;

            // The settings are in bar and are converted to the global PressureScale before the
            // cast to int; both thresholds are computed once here, in the scale current at
            // construction.
            var pressureScale = ServiceLocator.Instance.Resolve<IGlobalSettingMapper>().PressureScale;
            PressureWarningThreshold = (int)Library.Measures.Pressure.FromBar(
                ServiceLocator.
                Instance.Resolve<IGlobalSettingMapper>().
                TelemetryMiddlePressureThreshold).To(pressureScale);

            PressureAlarmThreshold = (int)Library.Measures.Pressure.FromBar(
                ServiceLocator.
                Instance.Resolve<IGlobalSettingMapper>().
                TelemetryLowPressureThreshold).To(pressureScale);
        }

        /// <summary>
        /// Replaces all three pressure series with ones built from pressureRecords; call
        /// ProcessData afterwards so Duration takes the new timestamps into account.
        /// </summary>
        public void AddPressureRecords(IEnumerable<TimeValue> pressureRecords)
        {
            SetPressureGraphsDataPoints(pressureRecords);
        }

        /// <summary>
        /// Replaces both breathing-rate series; ProcessData must follow for Duration to reflect
        /// them.
        /// </summary>
        public void AddBreathingRateRecords(List<TimeValue> breathingRateRecords)
        {
            SetBreathingRateGraphsDataPoints(breathingRateRecords);
        }

        /// <summary>
        /// Only refreshes _lastEntry, so call it after all series and event lists are filled.
        /// </summary>
        public void ProcessData()
        {
            GetLatestLogTimestamp();
        }

        public void SetBytes(byte[] buffer, int offset, int length)
        {
            _logBytes = new byte[length];
            // Copies length bytes starting at offset into a new array of exactly that size.
            Buffer.BlockCopy(buffer, offset, _logBytes, 0, length);
        }

        public void SetBytes(byte[] headerBytes, byte[] buffer, int offset, int length)
        {
            var headerLength = headerBytes.Length;
            // Stores the header followed by the payload: a 4-byte header and length 100 give a
            // 104-byte array with the header at 0..3 and the payload from index 4.
            _logBytes = new byte[length + headerLength];
            Buffer.BlockCopy(headerBytes, 0, _logBytes, 0, headerLength);
            Buffer.BlockCopy(buffer, offset, _logBytes, headerLength, length);
        }
        #region Pressure diagram
        private void SetPressureGraphsDataPoints(IEnumerable<TimeValue> pressureValues)
        {
            // Sorting comes first because the previous-point logic and the interpolation assume
            // time order. An empty input leaves all three series empty and adds no closing marker.
            var pressureList = pressureValues.OrderBy(x => x.TimeStamp).ToList();

            PressureNormal.Clear();
            PressureWarning.Clear();
            PressureAlarm.Clear();
            if (pressureList.Count == 0)
            {
                return;
            }

            // The earliest reading is the time origin for FindTimeAtValue; crossing times come
            // back as whole seconds after it.
            var firstEntry = pressureList.First().TimeStamp;
            SetSinglePressureGraphDataPoints(pressureList, firstEntry);
            
            // The walk leaves the final run open; this adds its end marker one second after the
            // last reading, in the series matching that reading's class.
            var point = pressureList.Last();
            switch (GetPressureLevelOfDataPoint(point))
            {
                case LastType.Normal:
                    AddSegmentEnd(PressureNormal, point.TimeStamp);
                    break;
                case LastType.Warning:
                    AddSegmentEnd(PressureWarning, point.TimeStamp);
                    break;
                case LastType.Alarm:
                    AddSegmentEnd(PressureAlarm, point.TimeStamp);
                    break;
            }
        }

        private void SetSinglePressureGraphDataPoints(List<TimeValue> list, DateTime firstEntry)
        {
            // Each reading is dispatched by its own class, with the previous reading passed along
            // so the handler can tell a continuing run from a threshold crossing. A reading
            // without a value matches no case and adds nothing, but it still becomes lastPoint, so
            // the next valued reading opens a new run.
            TimeValue lastPoint = null;
            foreach (var point in list)
            {
                switch (GetPressureLevelOfDataPoint(point))
                {
                    case LastType.Alarm:
                        SetPressureGraphDataPointsForPressureAlarm(lastPoint, point, firstEntry);
                        break;
                    case LastType.Warning:
                        SetPressureGraphDataPointsForPressureWarning(lastPoint, point, firstEntry);
                        break;
                    case LastType.Normal:
                        SetPressureGraphDataPointsForPressureNormal(lastPoint, point, firstEntry);
                        break;
                }
                lastPoint = point;
            }
        }

        /// <summary>
        /// A previous normal reading continues the run, and Unset opens one with a start marker.
        /// From warning, the warning run closes and the normal run opens at the interpolated
        /// crossing of PressureWarningThreshold. From alarm, both thresholds are crossed, so a
        /// short warning run is drawn between the two crossing times.
        /// </summary>
        private void SetPressureGraphDataPointsForPressureNormal(TimeValue lastPoint, TimeValue data, DateTime firstEntry)
        {
            var lastType = GetPressureLevelOfDataPoint(lastPoint);

            switch (lastType)
            {
                case LastType.Normal:
                    PressureNormal.Add(data);
                    break;
                case LastType.Unset:
                    StartSegment(PressureNormal, data, null);
                    break;
                case LastType.Warning:
                    // Example with warning threshold 150, firstEntry at 0 s, readings 100 at 0 s
                    // and 200 at 60 s: the line crosses 150 at 30 s. The warning run gets 150@30s
                    // and an end marker at 31s, and the normal run gets a start marker at 29s,
                    // 150@30s, then 200@60s.
                    var time = FindTimeAtValue(lastPoint, data, PressureWarningThreshold, firstEntry);
                    // When rounding puts the crossing exactly on the reading, the reading itself
                    // is the shared boundary and nextPoint is null, so it is not added twice.
                    var newPoint = data.TimeStamp.Equals(time) ? data : new TimeValue { TimeStamp = time, Value = PressureWarningThreshold };
                    StopSegment(PressureWarning, newPoint);
                    var point = data.TimeStamp.Equals(time) ? data : new TimeValue { TimeStamp = time, Value = PressureWarningThreshold };
                    var nextPoint = data.TimeStamp.Equals(time) ? null : data;
                    StartSegment(PressureNormal, point, nextPoint);
                    break;
                case LastType.Alarm:
                    var timeForWarning = FindTimeAtValue(lastPoint, data, PressureWarningThreshold, firstEntry);
                    var timeForAlarm = FindTimeAtValue(lastPoint, data, PressureAlarmThreshold, firstEntry);
                    // The alarm run here always ends on a synthetic point at
                    // PressureAlarmThreshold, even when the crossing falls on the reading's own
                    // timestamp.
                    StopSegment(PressureAlarm, new TimeValue { TimeStamp = timeForAlarm, Value = PressureAlarmThreshold });
                    var startPoint = new TimeValue { TimeStamp = timeForAlarm, Value = PressureAlarmThreshold };
                    // The warning run holds only the two crossing points between its markers.
                    StartStopSegment(PressureWarning, startPoint, data.TimeStamp.Equals(timeForWarning) ? data : new TimeValue { TimeStamp = timeForWarning, Value = PressureWarningThreshold });
                    var moreNewPoint = data.TimeStamp.Equals(timeForWarning) ? data : new TimeValue { TimeStamp = timeForWarning, Value = PressureWarningThreshold };
                    var nextMorePoint = data.TimeStamp.Equals(timeForWarning) ? null : data;
                    StartSegment(PressureNormal, moreNewPoint, nextMorePoint);
                    break;
            }
        }

        private void SetPressureGraphDataPointsForPressureWarning(TimeValue lastPoint, TimeValue data, DateTime firstEntry)
        {
            // Mirrors the normal handler: from normal the crossing is at PressureWarningThreshold
            // and from alarm at PressureAlarmThreshold. Each is a single crossing, so no
            // intermediate run is drawn.
            var lastType = GetPressureLevelOfDataPoint(lastPoint);

            switch (lastType)
            {
                case LastType.Warning:
                    PressureWarning.Add(data);
                    break;
                case LastType.Unset:
                    StartSegment(PressureWarning, data, null);
                    break;
                case LastType.Normal:
                    var time = FindTimeAtValue(lastPoint, data, PressureWarningThreshold, firstEntry);
                    var newPoint = data.TimeStamp.Equals(time) ? data : new TimeValue { TimeStamp = time, Value = PressureWarningThreshold };
                    StopSegment(PressureNormal, newPoint);
                    var point = data.TimeStamp.Equals(time) ? data : new TimeValue { TimeStamp = time, Value = PressureWarningThreshold };
                    var nextPoint = data.TimeStamp.Equals(time) ? null : data;
                    StartSegment(PressureWarning, point, nextPoint);
                    break;
                case LastType.Alarm:
                    var timeForAlarm = FindTimeAtValue(lastPoint, data, PressureAlarmThreshold, firstEntry);
                    var anotherNewPoint = data.TimeStamp.Equals(timeForAlarm) ? data : new TimeValue { TimeStamp = timeForAlarm, Value = PressureAlarmThreshold };
                    // In this branch the alarm run ends on the reading itself when the crossing
                    // lands on its timestamp.
                    StopSegment(PressureAlarm, anotherNewPoint);
                    var moreNewPoint = data.TimeStamp.Equals(timeForAlarm) ? data : new TimeValue { TimeStamp = timeForAlarm, Value = PressureAlarmThreshold };
                    var nexMoretPoint = data.TimeStamp.Equals(timeForAlarm) ? null : data;
                    StartSegment(PressureWarning, moreNewPoint, nexMoretPoint);
                    break;
            }
        }

        private void SetPressureGraphDataPointsForPressureAlarm(TimeValue lastPoint, TimeValue data, DateTime firstEntry)
        {
            // From normal the reading falls past both thresholds: the normal run ends at the
            // warning crossing, a two-point warning run spans to the alarm crossing, and the alarm
            // run starts there.
            var lastType = GetPressureLevelOfDataPoint(lastPoint);

            switch (lastType)
            {
                case LastType.Alarm:
                    PressureAlarm.Add(data);
                    break;
                case LastType.Unset:
                    StartSegment(PressureAlarm, data, null);
                    break;
                case LastType.Warning:
                    var time = FindTimeAtValue(lastPoint, data, PressureAlarmThreshold, firstEntry);
                    var newPoint = data.TimeStamp.Equals(time) ? data : new TimeValue { TimeStamp = time, Value = PressureAlarmThreshold };
                    StopSegment(PressureWarning, newPoint);
                    var point = data.TimeStamp.Equals(time) ? data : new TimeValue { TimeStamp = time, Value = PressureAlarmThreshold };
                    var nextPoint = data.TimeStamp.Equals(time) ? null : data;
                    StartSegment(PressureAlarm, point, nextPoint);
                    break;
                case LastType.Normal:
                    var timeForWarning = FindTimeAtValue(lastPoint, data, PressureWarningThreshold, firstEntry);
                    // Example with thresholds 150 and 60, firstEntry at 0 s, readings 200 at 0 s
                    // and 0 at 100 s: the slope is -2 per second, so the warning crossing is at 25
                    // s and the alarm crossing at 70 s.
                    var timeForAlarm = FindTimeAtValue(lastPoint, data, PressureAlarmThreshold, firstEntry);

                    StopSegment(PressureNormal, new TimeValue { TimeStamp = timeForWarning, Value = PressureWarningThreshold });
                    var startPoint = new TimeValue { TimeStamp = timeForWarning, Value = PressureWarningThreshold };
                    StartStopSegment(PressureWarning, startPoint, data.TimeStamp.Equals(timeForAlarm) ?
                        data :
                        new TimeValue { TimeStamp = timeForAlarm, Value = PressureAlarmThreshold });
                    var alarmPoint = data.TimeStamp.Equals(timeForAlarm) ?
                        data :
                        new TimeValue { TimeStamp = timeForAlarm, Value = PressureAlarmThreshold };
                    var alarmNextPoint = data.TimeStamp.Equals(timeForAlarm) ? null : data;
                    StartSegment(PressureAlarm, alarmPoint, alarmNextPoint);
                    break;
            }
        }

        private LastType GetPressureLevelOfDataPoint(TimeValue data)
        {
            // Comparisons are strict and alarm is tested first: with thresholds 150 and 60, 59 is
            // alarm, 60..149 is warning and 150 or more is normal.
            if (data == null || !data.Value.HasValue)
            {
                return LastType.Unset;
            }

            if (data.Value < PressureAlarmThreshold)
            {
                return LastType.Alarm;
            }

            return data.Value < PressureWarningThreshold ? LastType.Warning : LastType.Normal;
        }
        #endregion

        #region Breathing rate diagram
        public void SetBreathingRateGraphsDataPoints(IEnumerable<TimeValue> breathingRatePoints)
        {
            // Readings are sorted, both series are cleared, and each reading is split by
            // IsCutOffBreathingRate. The series holding the last reading then gets one more point
            // built from that reading's timestamp. Does the same as AddBreathingRateRecords but is
            // public itself.
            var breathingRateList = breathingRatePoints.OrderBy(x => x.TimeStamp).ToList();

            BreathingRate.Clear();
            CutOffBreathingRate.Clear();

            if (breathingRateList.Count == 0)
            {
                return;
            }

            SetSingleBreathingRateGraphDataPoints(breathingRateList);

            var point = breathingRateList.Last();
            if (IsCutOffBreathingRate(point))
            {
                CutOffBreathingRate.Add(new TimeValue(point.TimeStamp));
            }
            else
            {
                BreathingRate.Add(new TimeValue(point.TimeStamp));
            }
        }

        private void SetSingleBreathingRateGraphDataPoints(List<TimeValue> list)
        {
            // Unlike the pressure walk, there are no start markers and no interpolation: each
            // reading goes to the series for its own class, and a change of class only closes the
            // previous series.
            TimeValue lastPoint = null;
            foreach (var point in list)
            {
                if (IsCutOffBreathingRate(point))
                {
                    SetCutOffBreathinRateGraphDataPoints(lastPoint, point);
                }
                else
                {
                    SetNormalBreathinRateGraphDataPoints(lastPoint, point);
                }
                lastPoint = point;
            }
        }

        private void SetNormalBreathinRateGraphDataPoints(TimeValue lastPoint, TimeValue data)
        {
            if (lastPoint != null)
            {
                if (IsCutOffBreathingRate(lastPoint))
                {
                    // The closing point repeats the previous value at the new reading's time, so
                    // the old series holds its level until the switch. With cut-off 300 at 10 s
                    // then 20 at 15 s, CutOffBreathingRate gains 300@15s and an end marker at 16s
                    // before 20@15s goes to BreathingRate.
                    StopSegment(CutOffBreathingRate, new TimeValue(data.TimeStamp) { Value = lastPoint.Value });
                }
            }

            BreathingRate.Add(data);
        }

        private void SetCutOffBreathinRateGraphDataPoints(TimeValue lastPoint, TimeValue data)
        {
            if (lastPoint != null)
            {
                if (!IsCutOffBreathingRate(lastPoint))
                {
                    // Same step in the other direction: BreathingRate is closed with its last
                    // value at the time of the first cut-off reading.
                    StopSegment(BreathingRate, new TimeValue(data.TimeStamp) { Value = lastPoint.Value });
                }
            }

            CutOffBreathingRate.Add(data);
        }

        private bool IsCutOffBreathingRate(TimeValue data)
        {
            // Readings without a value count as in range, so they land in BreathingRate.
            if (data == null || !data.Value.HasValue)
            {
                return false;
            }

            return data.Value > MaxBreathingRateInDiagram || data.Value < MinBreathingRateInDiagram;            
        }
        #endregion

        private void StartSegment(ICollection<TimeValue> pressureGraph, TimeValue startPoint, TimeValue nextPoint)
        {
            // The null-valued markers one second either side of a run keep consecutive runs of the
            // same series apart, since the series holds no value between them.
            AddSegmentStart(pressureGraph, startPoint.TimeStamp);
            pressureGraph.Add(startPoint);
            // nextPoint is the real reading that follows a synthetic threshold point; it is null
            // when the start point already is that reading.
            if (nextPoint != null)
            {
                pressureGraph.Add(nextPoint);
            }
        }

        private void StopSegment(ICollection<TimeValue> pressureGraph, TimeValue endPoint)
        {
            pressureGraph.Add(endPoint);
            AddSegmentEnd(pressureGraph, endPoint.TimeStamp);
        }

        private void StartStopSegment(ICollection<TimeValue> pressureGraph, TimeValue startPoint, TimeValue endPoint)
        {
            // Used for the warning run when a reading jumps across both thresholds; the run is
            // just the two crossing points between markers.
            StartSegment(pressureGraph, startPoint, null);
            StopSegment(pressureGraph, endPoint);
        }

        private void AddSegmentStart(ICollection<TimeValue> pressureGraph, DateTime timeStamp)
        {
            pressureGraph.Add(new TimeValue { TimeStamp = timeStamp.AddSeconds(-1), Value = null });
        }

        private void AddSegmentEnd(ICollection<TimeValue> pressureGraph, DateTime timeStamp)
        {
            pressureGraph.Add(new TimeValue { TimeStamp = timeStamp.AddSeconds(1), Value = null });
        }

        private DateTime FindTimeAtValue(TimeValue start, TimeValue end, int value, DateTime startTime)
        {
            // Fits a line through start and end, with time in seconds from startTime, and solves
            // it for value. With start 200 at T+60s, end 100 at T+120s and value 150, the slope is
            // -100/60 per second and the line is 300 at T, so the result is T+90s. With no
            // previous reading or value, the origin time is returned.
            if(start?.Value == null)
            {
                return startTime;
            }
            var deltaValue = start.Value - end.Value;
            var deltaTimeInSeconds = (start.TimeStamp - end.TimeStamp).TotalSeconds;
            var setpoint = deltaValue / deltaTimeInSeconds;
            var offset = start.Value;
            var offsetTimeInSeconds = (start.TimeStamp - startTime).TotalSeconds;
            var deltaValueToCalculateSeconds = offset - (setpoint * offsetTimeInSeconds);
            var seconds = (value - deltaValueToCalculateSeconds) / setpoint;
            try
            {
                // seconds is null when end has no value, and then .Value throws; that, or an
                // AddSeconds result out of DateTime's range, is caught and startTime is returned.
                // Midpoints round away from zero, so 12.5 s becomes 13 s.
                return startTime.AddSeconds(Math.Round(seconds.Value, 0, MidpointRounding.AwayFromZero));
            }
            catch (Exception)
            {
                return startTime;
            }
        }

        #region Marker
        private void GetLatestLogTimestamp()
        {
            // Takes the latest timestamp among all event lists, Temperature and the five chart
            // series, so the end marker one second past the last pressure reading counts too. With
            // no timestamps at all, DateTime.MinValue is used and Duration comes out as 1.
            var timeStamps = _events.SelectMany(x => x.Value.Select(y => y.TimeStamp)).ToList();
            timeStamps.AddRange(Temperature.Select(x => x.TimeStamp));
            timeStamps.AddRange(PressureWarning.Select(x => x.TimeStamp));
            timeStamps.AddRange(PressureAlarm.Select(x => x.TimeStamp));
            timeStamps.AddRange(PressureNormal.Select(x => x.TimeStamp));
            timeStamps.AddRange(BreathingRate.Select(x => x.TimeStamp));
            timeStamps.AddRange(CutOffBreathingRate.Select(x => x.TimeStamp));

            _lastEntry = timeStamps.Any() ? timeStamps.Max() : DateTime.MinValue;
        }
        #endregion

        public override string ToString()
        {
            // Uses Duration, so before ProcessData runs it shows "1 min.".
            return $"{StartDate.ToShortDateString()} {StartDate.ToShortTimeString()} - {Duration} min.";
        }
    }
}

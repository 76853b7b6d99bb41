/*
 * Builds a view of one session from a RawSession. The constructor copies the raw event and
 * periodic records, picks the pressure, motion and temperature time series by sensor type, and
 * works out the session's start and end times. It then calls ProcessEvents, which files each timed
 * event into a named EventSeries. Sensor-alarm events are matched to a sensor by serial number
 * taken from the session configuration, so the configuration must be set before this class is
 * built. Everything is computed once here, and records added to the RawSession later are not seen
 * because the lists were copied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ELRONEX;
using ELRONEX.Datalog;
using ELRONEX.Scba.G1;
using ELRONEX.PersonnelTag;
using ELRONEX.Sensor;

namespace MIVANOR.Datalog
{
    public class G1DatalogSession : IG1DatalogSession
    {
        public uint SessionId { get; private set; }
        public IEnumerable<DatalogEvent> AllEvents { get; private set; }
        public IEnumerable<DatalogPeriodic> AllPeriodics { get; private set; }
        public DatalogConfig Config { get; private set; }
        public SystemConfiguration G1Configuration { get { return null; } }
        public Personnel PersonnelTag { get; private set; }
        public ResourceAssignment ResourceAssignmentTag { get; private set; }
        public DateTime StartTime { get; private set; }
        public DateTime EndTime { get; private set; }

        public TimeSeries PressurePeriodics { get; private set; }
        public TimeSeries MotionPeriodics { get; private set; }
        public TimeSeries TemperaturePeriodics { get; private set; }


        public EventSeries MotionAlarmEvents { get; private set; }
        public EventSeries ManualAlarmEvents { get; private set; }

        public EventSeries BatteryEvents { get; private set; }
        public EventSeries TemperatureEvents { get; private set; }
        public EventSeries ParEvents { get; private set; }
        public EventSeries EvacuationEvents { get; private set; }

        public EventSeries PressureDeficiencyEvents { get; private set; }
        public EventSeries PressureRapidDropEvents { get; private set; }

        private readonly UnixTimeConverter _converter = new UnixTimeConverter();

        public G1DatalogSession(RawSession session)
        {
            SessionId = session.SessionId;
            Config = session.Configuration;
            AllEvents = new List<DatalogEvent>(session.EventRecords);
            AllPeriodics = new List<DatalogPeriodic>(session.PeriodicRecords);

            // AllPeriodicSeries builds one series per configured sensor. If two sensors share a
            // type, the later one overwrites the earlier, and a type with no sensor leaves its
            // property null. With no configuration the loop runs zero times.
            foreach (var series in session.AllPeriodicSeries())
            {
                if (series.SensorType == ELRONEX.Sensor.SensorInfo.SensorType.SENSOR_PRESSURE)
                {
                    PressurePeriodics = series;
                }
                else if (series.SensorType == ELRONEX.Sensor.SensorInfo.SensorType.SENSOR_MOTION)
                {
                    MotionPeriodics = series;
                }
                else if (series.SensorType == ELRONEX.Sensor.SensorInfo.SensorType.SENSOR_TEMPERATURE)
                {
                    TemperaturePeriodics = series;
                }
            }

            // When no periodic has a time, MaxValue loses every "earlier" comparison, so the start
            // comes from the events. Like the event side, this skips timeless records.
            var firstPeriodic = !session.PeriodicRecords.Any(item => item.utcTime != null)
                ? new DatalogPeriodic {utcTime = new UtcTimeUnix {time = UInt32.MaxValue}}
                : session.PeriodicRecords.First(item => item.utcTime != null);

            // Zero loses every "later" comparison, so a periodic list with no timed record lets the
            // events set the end time.
            var lastPeriodic = !session.PeriodicRecords.Any(item => item.utcTime != null)
                ? new DatalogPeriodic { utcTime = new UtcTimeUnix { time =0  } }
                : session.PeriodicRecords.Last(item => item.utcTime != null);

            // The event sentinels mirror the periodic ones, so when neither list has a timed
            // record, StartTime comes from UInt32.MaxValue and EndTime from zero.
            var firstEvent = !session.EventRecords.Any(item => item.utcTime != null)
                ? new DatalogEvent {utcTime = new UtcTimeUnix {time = UInt32.MaxValue}}
                : session.EventRecords.First(item => item.utcTime != null);

            var lastEvent = !session.EventRecords.Any(item => item.utcTime != null)
                ? new DatalogEvent {utcTime = new UtcTimeUnix {time = 0}}
                : session.EventRecords.Last(item => item.utcTime != null);

            // First and last mean the first and last timed records in stored order, not the
            // smallest and largest times. Example: a first periodic at 1000 and a first event at
            // 990 give a start of 990, and a last periodic at 2000 and a last event at 2050 give
            // an end of 2050.
            StartTime = _converter.ToDateTime(firstPeriodic.utcTime.time < firstEvent.utcTime.time
                ? firstPeriodic.utcTime.time
                : firstEvent.utcTime.time);
            EndTime = _converter.ToDateTime(lastPeriodic.utcTime.time > lastEvent.utcTime.time
                ? lastPeriodic.utcTime.time
                : lastEvent.utcTime.time);

            // Must run after Config is set above, since ProcessEvents reads Config.sensorInfo.
            ProcessEvents(session);
        }

        /// <summary>
        /// Creates every event series, even empty ones, and files each timed event into at most one
        /// of them. Events that match no branch are dropped here but remain in AllEvents.
        /// </summary>
        private void ProcessEvents(RawSession session)
        {
            SensorInfo motionInfo = null, pressureInfo = null, tempInfo = null;
            // Config must not be null here. If several sensors share a type, the last one listed
            // is the one used for matching.
            foreach (var sensor in Config.sensorInfo)
            {
                if (sensor.sensor == SensorInfo.SensorType.SENSOR_PRESSURE)
                {
                    pressureInfo = sensor;
                }
                else if (sensor.sensor == SensorInfo.SensorType.SENSOR_MOTION)
                {
                    motionInfo = sensor;
                }
                else if(sensor.sensor == SensorInfo.SensorType.SENSOR_TEMPERATURE)
                {
                    tempInfo = sensor;
                }
            }

            // Both pressure series share the same sensor info, as do the motion and manual series.
            // A null info makes the series report no sensor.
            PressureDeficiencyEvents = new EventSeries(pressureInfo);
            PressureRapidDropEvents = new EventSeries(pressureInfo);

            MotionAlarmEvents = new EventSeries(motionInfo);
            ManualAlarmEvents = new EventSeries(motionInfo);
            TemperatureEvents = new EventSeries(tempInfo);

            // These series are not tied to a sensor, so IsSensorEvent is false for them.
            BatteryEvents = new EventSeries();
            ParEvents = new EventSeries();
            EvacuationEvents = new EventSeries();

            // Events without a time are skipped, as in the start and end time logic.
            foreach (var item in session.EventRecords.Where(item => item.utcTime != null))
            {
                // Sensor-alarm purposes that carry a serial are routed by sensor. Such an event
                // never reaches the battery, evacuation or other branches below, even when its
                // serial matches no configured sensor.
                if (item.HasSensorSerial &&
                    (item.purpose == DatalogEvent.Purpose.PURPOSE_SENSOR_ALARM_ON ||
                     item.purpose == DatalogEvent.Purpose.PURPOSE_SENSOR_ALARM_OFF ||
                     item.purpose == DatalogEvent.Purpose.PURPOSE_ALARM_RESET ||
                     item.purpose == DatalogEvent.Purpose.PURPOSE_SENSOR_ALARM_ACKNOWLEDGED))
                {
                    // Pressure is checked first, so if one serial belonged to several configured
                    // sensors, the pressure series would take the event.
                    if (pressureInfo != null && item.sensorSerial == pressureInfo.serialNumber)
                    {
                        if (item.alarmType == DatalogEvent.AlarmType.ALARMTYPE_DEFICIENCY)
                        {
                            PressureDeficiencyEvents.AddEvent(_converter.ToDateTime(item.utcTime), item);
                        }
                        else if (item.alarmType == DatalogEvent.AlarmType.ALARMTYPE_RAPID_CHANGE)
                        {
                            PressureRapidDropEvents.AddEvent(_converter.ToDateTime(item.utcTime), item);
                        }
                    }
                    else if (motionInfo != null && item.sensorSerial == motionInfo.serialNumber)
                    {
                        // Motion-sensor alarms logged with the deficiency alarm type are
                        // filed as motion alarms; this mapping is kept as the code has it.
                        if (item.alarmType == DatalogEvent.AlarmType.ALARMTYPE_DEFICIENCY)
                        {
                            MotionAlarmEvents.AddEvent(_converter.ToDateTime(item.utcTime), item);
                        }
                        else if (item.alarmType == DatalogEvent.AlarmType.ALARMTYPE_MANUAL_ACTIVATION)
                        {
                            ManualAlarmEvents.AddEvent(_converter.ToDateTime(item.utcTime), item);
                        }
                    }
                    else if (tempInfo != null && item.sensorSerial == tempInfo.serialNumber)
                    {
                        // Only exposure alarms are kept for the temperature sensor; its other
                        // alarm types are dropped.
                        if (item.alarmType == DatalogEvent.AlarmType.ALARMTYPE_EXPOSURE)
                        {
                            TemperatureEvents.AddEvent(_converter.ToDateTime(item.utcTime), item);
                        }
                    }
                }
                else if (item.purpose == DatalogEvent.Purpose.PURPOSE_BATTERY_LOW ||
                         item.purpose == DatalogEvent.Purpose.PURPOSE_BATTERY_SHUTDOWN)
                {
                    BatteryEvents.AddEvent(_converter.ToDateTime(item.utcTime), item);
                }
                else if (item.alarmType == DatalogEvent.AlarmType.ALARMTYPE_EVACUATION)
                {
                    EvacuationEvents.AddEvent(_converter.ToDateTime(item.utcTime), item);
                }
                else if (item.alarmType == DatalogEvent.AlarmType.ALARMTYPE_ACCOUNTABILITY)
                {
                    ParEvents.AddEvent(_converter.ToDateTime(item.utcTime), item);
                }
            }
        }
    }
}

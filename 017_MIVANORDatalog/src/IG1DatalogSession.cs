/*
 * Lists what a parsed session exposes to callers: the raw records and configuration, the tags, the
 * start and end times, the per-sensor periodic series, and event series grouped by alarm kind. It
 * extends ISession, whose SessionId RecordDatabase<T> uses for lookup.
 */
using System;
using System.Collections.Generic;
using ELRONEX.Datalog;
using ELRONEX.Scba.G1;
using ELRONEX.PersonnelTag;

namespace MIVANOR.Datalog
{
    public interface IG1DatalogSession : ISession
    {
        IEnumerable<DatalogEvent> AllEvents { get; }
        IEnumerable<DatalogPeriodic> AllPeriodics { get; }
        DatalogConfig Config { get; }
        SystemConfiguration G1Configuration { get; }
        Personnel PersonnelTag { get; }
        ResourceAssignment ResourceAssignmentTag { get; }
        DateTime StartTime { get; }
        DateTime EndTime { get; }

        /// <summary>
        /// In G1DatalogSession these are null when the configuration lists no sensor of that type.
        /// </summary>
        TimeSeries PressurePeriodics { get; }
        TimeSeries MotionPeriodics { get; }
        TimeSeries TemperaturePeriodics { get; }

        EventSeries MotionAlarmEvents { get; }
        EventSeries ManualAlarmEvents { get; }

        EventSeries BatteryEvents { get; }
        EventSeries TemperatureEvents { get; }
        EventSeries ParEvents { get; }
        EventSeries EvacuationEvents { get; }
        EventSeries PressureDeficiencyEvents { get; }
        EventSeries PressureRapidDropEvents { get; }
    }
}

/*
 * Describes one recorded G1 session. It holds the raw events and periodic samples, the datalog and
 * system configurations, the personnel and assignment tags, and the start and end times. It also
 * offers the same data split by category into sensor time series and event series, and it inherits
 * a numeric id from ISession.
 */
using System;
using System.Collections.Generic;
using ELRONEX.Datalog;
using ELRONEX.PersonnelTag;
using ELRONEX.Scba.G1;

namespace MIVANOR.Datalog
{
    public interface IG1DatalogSession : ISession
    {
        IEnumerable<DatalogEvent> AllEvents { get; }
        IEnumerable<DatalogPeriodic> AllPeriodics { get; }
        ELRONEX.Datalog.DatalogConfig Config { get; }
        ELRONEX.Scba.G1.SystemConfiguration G1Configuration { get; }
        Personnel PersonnelTag { get; }
        ResourceAssignment ResourceAssignmentTag { get; }
        DateTime StartTime { get; }
        DateTime EndTime { get; }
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

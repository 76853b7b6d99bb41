/*
 * Pairs one logged event with its converted timestamp and gives the debugger a one-line text of
 * the event's purpose, sensor serial and alarm fields.
 */
using System;
using System.Diagnostics;
using ELRONEX.Datalog;
using ELRONEX.Sensor;

namespace MIVANOR.Datalog
{
    [DebuggerDisplay("TimeStamp = {TimeStamp}, Value = {EventString}")]
    public class EventData
    {
        public DateTime TimeStamp { get; set; }
        public DatalogEvent Event { get; set; }

        public string EventString
        {
            get
            {
                // Reads Event directly, so Event must be set first.
                return string.Format("Purpose {0}, Sensor {1}, Alarm Type {2}, Alarm Priority {3}",
                    Event.purpose, Event.sensorSerial, Event.alarmType, Event.alarmPriority);
            }
        }
    }
}

/*
 * Collects timestamped events, optionally tied to one sensor's info. A series built without sensor
 * info reports IsSensorEvent as false and Sensor as null.
 */
using System.Collections.Generic;
using ELRONEX.Sensor;
using ELRONEX.Datalog;

namespace MIVANOR.Datalog
{
    public class EventSeries
    {
        readonly SensorInfo _sensorInfo;
        private readonly List<EventData> _events = new List<EventData>();

        public EventSeries(SensorInfo sensorInfo)
        {
            _sensorInfo = sensorInfo;
        }

        public EventSeries()
        {
        }

        public void AddEvent(System.DateTime timeStamp, DatalogEvent datalogEvent)
        {
            // Each call appends, and nothing sorts or removes duplicates, so the order is the
            // order the caller added events.
            _events.Add(new EventData() {TimeStamp = timeStamp, Event = datalogEvent});
        }

        public IEnumerable<EventData> Events
        {
            get { return _events; }
        }

        public bool IsSensorEvent
        {
            get { return _sensorInfo != null; }
        }

        public SensorInfo Sensor
        {
            get { return _sensorInfo; }
        }
    }
}

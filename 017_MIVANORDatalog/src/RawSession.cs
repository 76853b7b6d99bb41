/*
 * Gathers the periodic and event records of one session ID along with its configuration.
 * RecordDatabase.Process fills it, and device-specific session classes read it. AllPeriodicSeries
 * turns the periodic rows into one time series per configured sensor, matching the j-th sensor in
 * the configuration to the j-th value of each periodic record.
 */
using System.Collections.Generic;
using System.Linq;
using ELRONEX.Datalog;

namespace MIVANOR.Datalog
{
    public class RawSession
    {
        private DatalogConfig _sessionConfig;
        private readonly List<DatalogPeriodic> _periodics = new List<DatalogPeriodic>();
        private readonly List<DatalogEvent> _events = new List<DatalogEvent>();
        private readonly UnixTimeConverter _converter = new UnixTimeConverter();

        public RawSession(uint sessionId)
        {
            SessionId = sessionId;
        }

        /// <summary>
        /// Stays false until SetConfig receives a non-null configuration; Process passes null when
        /// no configuration fits the session.
        /// </summary>
        public bool IsConfigured
        {
            get { return _sessionConfig != null; }
        }

        public void SetConfig(DatalogConfig config)
        {
            _sessionConfig = config;
        }

        public void AddPeriodic(DatalogPeriodic record)
        {
            _periodics.Add(record);
        }

        public void AddEvent(DatalogEvent record)
        {
            _events.Add(record);
        }

        public uint SessionId { get; private set; }

        public int SeriesCount
        {
            get
            {
                var config = _sessionConfig;
                if (config == null)
                {
                    return 0;
                }
                return config.sensorInfo.Count();
            }
        }

        public IEnumerable<DatalogPeriodic> PeriodicRecords
        {
            get { return _periodics; }
        }

        public IEnumerable<DatalogEvent> EventRecords
        {
            get { return _events; }
        }

        public DatalogConfig Configuration
        {
            get { return _sessionConfig; }
        }

        /// <summary>
        /// Lazy: each enumeration rebuilds the series from the current records, and an unconfigured
        /// session yields none.
        /// </summary>
        public IEnumerable<TimeSeries> AllPeriodicSeries()
        {
            if(_sessionConfig==null)
            {
                yield break;
            }
            
            int j = 0;
            foreach (var config in _sessionConfig.sensorInfo)
            {
                var series = new TimeSeries(config);

                // A periodic without a time has no place on the time axis and is left out.
                foreach (var periodic in _periodics.Where(item => item.utcTime != null))
                {
                    // ElementAt(j) needs every timed periodic to carry at least as many values as
                    // the configuration lists sensors, or it throws. Example: with three sensors,
                    // j runs 0, 1, 2.
                    series.AddPoint(_converter.ToDateTime(periodic.utcTime), periodic.sensorValues.ElementAt(j));
                }

                yield return series;
                j++;
            }
        }
    }
}

/*
 * Collects parsed records of every type. Process then groups periodics and events into RawSession
 * objects by session ID and gives each session a configuration. Sessions exist only for IDs that
 * appear on some periodic or event record, in order of first appearance, with periodics scanned
 * before events. Configurations are kept sorted by session ID so that a session without its own
 * configuration can take the nearest earlier one.
 */
using System.Collections.Generic;
using System.Linq;
using ELRONEX.Datalog;

namespace MIVANOR.Datalog
{
    public class RecordDatabase
    {
        private readonly List<DatalogPeriodic> _periodics = new List<DatalogPeriodic>();
        private readonly SortedList<uint, DatalogConfig> _configs = new SortedList<uint, DatalogConfig>();
        private readonly List<DatalogEvent> _events = new List<DatalogEvent>();
        private readonly List<RawSession> _sessions = new List<RawSession>();

        internal void AddPeriodic(DatalogPeriodic record)
        {
            _periodics.Add(record);
        }

        internal void AddConfig(DatalogConfig record)
        {
            // SortedList.Add throws if a configuration for the same session ID was already added.
            _configs.Add(record.sessionID, record);
        }

        internal void AddEvent(DatalogEvent record)
        {
            _events.Add(record);
        }

        internal void Process()
        {
            foreach (var periodic in _periodics)
            {
                GetSessionForSessionId(periodic.sessionID).AddPeriodic(periodic);
            }

            foreach (var datalogEvent in _events)
            {
                GetSessionForSessionId(datalogEvent.sessionID).AddEvent(datalogEvent);
            }

            // Configurations are assigned only after both loops, so every session already exists.
            foreach (var session in _sessions)
            {
                var config = GetConfigForSession(session.SessionId);
                session.SetConfig(config);
            }
        }

        private RawSession GetSessionForSessionId(uint sessionId)
        {
            var session = _sessions.SingleOrDefault(s => s.SessionId == sessionId);

            if (session == null)
            {
                session = new RawSession(sessionId);
                _sessions.Add(session);
            }

            return session;
        }

        /// <summary>
        /// Walks configurations in ascending ID order: an exact match wins, otherwise the last one
        /// below the ID is used. Example: configurations for 3 and 7 give 3 for session 5, 7 for
        /// session 9, and null for session 2.
        /// </summary>
        internal DatalogConfig GetConfigForSession(uint sessionId)
        {
            DatalogConfig previous = null;

            foreach (var config in _configs)
            {
                if (sessionId == config.Key)
                {
                    return config.Value;
                }
                else if (sessionId < config.Key)
                {
                    return previous;
                }
                else
                {
                    previous = config.Value;
                }
            }
            return previous;
        }

        public IEnumerable<RawSession> Sessions()
        {
            return _sessions;
        }
    }
}

/*
 * Holds device-specific sessions in the order they were added and finds one by ID. When none
 * matches it returns default, which is null for reference types.
 */
using System.Collections.Generic;
using System.Linq;

namespace MIVANOR.Datalog
{
    public class RecordDatabase<T> where T : ISession
    {
        private readonly List<T> _sessions = new List<T>();

        internal void AddSession(T session)
        {
            _sessions.Add(session);
        }

        public IEnumerable<T> Sessions()
        {
            return _sessions;
        }

        public T GetSession(uint sessionId)
        {
            return _sessions.FirstOrDefault(s => s.SessionId == sessionId);
        }
    }
}

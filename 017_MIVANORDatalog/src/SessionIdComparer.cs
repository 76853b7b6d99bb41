/*
 * Treats two records as equal when their session IDs match, and hashes by the ID cast to int.
 */
using System.Collections.Generic;

namespace MIVANOR.Datalog
{
    public class SessionIdComparer : IEqualityComparer<IDatalogRecord>
    {
        public bool Equals(IDatalogRecord x, IDatalogRecord y)
        {
            return x.SessionId == y.SessionId;
        }

        public int GetHashCode(IDatalogRecord obj)
        {
            return (int) obj.SessionId;
        }
    }
}

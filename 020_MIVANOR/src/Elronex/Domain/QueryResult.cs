/*
 * Wraps the reply frame from a device query with the wait time and retry count the caller
 * supplies. Valid is false when there is no frame or the frame reports itself invalid.
 */
using System;

namespace Elronex.Domain
{
    public class QueryResult
    {
        private readonly ILinkData _linkData;

        public QueryResult(ILinkData data, TimeSpan waitTime, int retries)
        {
            WaitTime = waitTime;
            Retries = retries;
            _linkData = data;
        }

        public bool Valid => _linkData != null && _linkData.Valid;

        public byte[] Data => _linkData?.Data;

        public ILinkData GetData()
        {
            return _linkData;
        }

        public TimeSpan WaitTime { get; private set; }

        public int Retries { get; private set; }
    }
}

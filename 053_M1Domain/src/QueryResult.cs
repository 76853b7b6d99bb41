/*
 * Pairs the frame a query returned with a wait time and retry count, exposing the raw bytes and
 * the frame's validity without callers having to handle a null frame.
 */
namespace M1.Domain
{
    using System;

    public class QueryResult
    {
        private readonly ILinkData _linkData;

        public QueryResult(ILinkData data, TimeSpan waitTime, int retries)
        {
            WaitTime = waitTime;
            Retries = retries;
            _linkData = data;
        }

        public bool Valid
        {
            // False both for a missing frame and for one that fails M1LinkData's header checks.
            get { return _linkData != null && _linkData.Valid; }
        }

        public byte[] Data
        {
            get { return _linkData?.Data; }
        }

        public ILinkData GetData()
        {
            return _linkData;
        }

        public TimeSpan WaitTime { get; private set; }
        public int Retries { get; private set; }
    }
}

/*
 * Operations on a connected unit: connection, settings, time, table of contents, device info,
 * reset and log retrieval. Most calls return a tuple whose first item is a response code, with the
 * decoded result or link message alongside it. Callers should therefore check the code before
 * using the later items.
 */
using ELRONEX;
using Elronex.Domain;
using ELRONEX.Scba.G1;
using MIVANOR.Datalog;
using ELRONEX.Messaging;
using System.Collections.Generic;

namespace MIVANOR.Domain
{
    public interface IG1Api
    {
        System.Tuple<ResponseCode, LinkMessage, QueryResult, SystemConfiguration> GetSettings();

        System.Tuple<ResponseCode, ELRONEX.Result, QueryResult> SetSettings(SystemConfiguration settings);

        bool TryConnect();

        bool Connected { get; }

        System.Tuple<ResponseCode, RecordDatabase<IG1DatalogSession>> GetAuditTrail();

        System.Tuple<ResponseCode, LinkMessage, QueryResult, UtcTimeUnix> GetTime();

        System.Tuple<ResponseCode, ELRONEX.Result, QueryResult> SetTime(UtcTimeUnix time);

        byte[] GetRawLog();
        
        System.Tuple<ResponseCode, LinkMessage, QueryResult, TocResponse> GetToc();

        System.Tuple<ResponseCode, ELRONEX.Result, QueryResult> ResetG1();

        System.Tuple<ResponseCode, LinkMessage, QueryResult, DeviceInfo> GetDeviceInfo();
        Dictionary<uint, byte[]> GetBlockwiseLog();
        System.Tuple<bool, RecordDatabase<IG1DatalogSession>> TryGetAuditTrail();
    }
}

/*
 * Declares the device operations a client calls: reads and writes of settings, clock and storage,
 * reset commands, and device and event-log queries. Each call returns a tuple whose ResponseCode
 * carries the device's Ack or Nack and whose QueryResult holds the raw reply frame; reads also
 * carry the decoded payload. The two parametered reads lead with a bool that the shown
 * implementation sets false when the exchange failed, in place of throwing.
 */
namespace M1.Domain
{
   using System;
   using ELRONEX;
   using ELRONEX.Messaging;
   using ELRONEX.Scba.M1;

   public interface IM1Api : IDisposable
    {
        Tuple<ResponseCode, LinkMessage, QueryResult, SystemConfiguration> GetSettings();
        Tuple<ResponseCode, ELRONEX.Result, QueryResult> SetSettings(SystemConfiguration settings);

        /// <summary>
        /// Logs and returns false on any connect exception instead of letting it propagate.
        /// </summary>
        bool TryConnect();
        bool Connected { get; }

        Tuple<ResponseCode, LinkMessage, QueryResult, UtcTimeUnix> GetTime();
        Tuple<ResponseCode, ELRONEX.Result, QueryResult> SetTime(UtcTimeUnix time);

        Tuple<ResponseCode, ELRONEX.Result, QueryResult> ResetM1();

        Tuple<ResponseCode, LinkMessage, QueryResult, DeviceInfo> GetDeviceInfo();
        Tuple<ResponseCode, LinkMessage, QueryResult, ExtendedDeviceInfo> GetExtendedDeviceInfo();

        Tuple<ResponseCode, ELRONEX.Result, QueryResult> ResetM1ServiceTime();

        Tuple<ResponseCode, LinkMessage, QueryResult, EventLogInfo> GetLogInfo();

        Tuple<bool, ResponseCode, QueryResult, EventLogData> GetLogData(EventLogData logDataRequest);

        Tuple<bool, ResponseCode, QueryResult, StorageAccess> GetStorageAccessData(
            StorageAccess storageAccessRequest);

        Tuple<ResponseCode, ELRONEX.Result, QueryResult> SetStorgeAccessData(StorageAccess storageAccess);
    }
}

/*
 * Downloads a device's event log over Bluetooth on a background task and reports progress through
 * caller-supplied callbacks. ExecuteAsync starts DownloadLog, which connects with up to three
 * attempts and reads the log size with GetLogInfo. It then splits that size into requests of at
 * most 200 and fetches each one with GetLogData, retrying every read up to RETRIES times. Every
 * return path in DownloadLog calls either the error callback or the completed callback. Cancel
 * sets a token shared by all steps, which is checked between them.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using log4net;
using M1.Domain;
using ELRONEX.Scba.M1;
using IO.Bluetooth;

namespace Elronex.Device.M1.Bt
{
    public class LogDownloaderTask : ITask
    {
        private readonly RedirectLogger _logger = new RedirectLogger(typeof(LogDownloaderTask));
        private readonly IM1ApiFactory _m1ApiFactory;
        private readonly IBluetoothDeviceInfo _info;
        private readonly Action<ITask, IDataLogInfo> _logInfoReceived;
        private readonly Action<ITask, IDataLogData> _logDataReceived;
        private readonly Action<ITask, Exception> _errorAction;
        private readonly Action<ITask> _completedAction;

        /// <summary>
        /// Created once per instance, so after Cancel any later ExecuteAsync run sees the token
        /// already cancelled.
        /// </summary>
        private readonly CancellationTokenSource _cancelToken;
        /// <summary>
        /// Attempts per log read; the connection uses its own count of 3 in DownloadLog.
        /// </summary>
        private const int RETRIES = 10;

        public LogDownloaderTask(IM1ApiFactory m1ApiFactory, IBluetoothDeviceInfo info, Guid taskid, Action<ITask, IDataLogInfo> logInfoReceivedAction, Action<ITask, IDataLogData> logDataReceivedAction, Action<ITask, Exception> errorAction, Action<ITask> completedAction)
        {
            _cancelToken = new CancellationTokenSource();
            _m1ApiFactory = m1ApiFactory;
            _info = info;
            _logInfoReceived = logInfoReceivedAction;
            _logDataReceived = logDataReceivedAction;
            _errorAction = errorAction;
            _completedAction = completedAction;
            TaskId = taskid;

        }
        public Guid TaskId { get; private set; }

        public void ExecuteAsync()
        {
            // DownloadLog returns an unstarted task, and Start schedules it on the default
            // scheduler, so the callbacks run on a pool thread and this method returns at once.
            DownloadLog(_cancelToken.Token).Start();
        }

        public void Cancel()
        {
            // Only signals the token: a device call already in progress is not interrupted, and
            // the running task stops at its next token check.
            _cancelToken.Cancel();
        }

        /// <summary>
        /// Tries up to retries times (10 from RETRIES). A non-success response code uses up an
        /// attempt silently and an exception is logged. Null means either the attempts ran out or
        /// the token was cancelled, and the caller tells these apart by checking the token again.
        /// </summary>
        private EventLogInfo GetLogInfo(IM1Api m1Api, int retries, CancellationToken cancelToken)
        {
            while (retries-- > 0)
            {
                try
                {
                    if (cancelToken.IsCancellationRequested) return null;
                    var result = m1Api.GetLogInfo();
                    if (result.Item1.Code == ResponseCode.CodeId.Success)
                    {
                        return result.Item4;
                    }
                }
                catch (Exception ex)
                {
                    _logger.DebugFormat("Error while trying to get log info: {0}", ex.Message);
                    _logger.DebugFormat("{0} more attempts remain", retries);
                }
            }
            return null;
        }

        /// <summary>
        /// Same retry pattern as GetLogInfo, but success also needs the boolean first tuple item. A
        /// cancellation seen inside this loop returns null, which DownloadLog reports as a missing
        /// block.
        /// </summary>
        private EventLogData GetLogData(IM1Api m1Api, EventLogData logInfo, int retries, CancellationToken cancelToken)
        {
            while (retries-- > 0)
            {
                try
                {
                    if (cancelToken.IsCancellationRequested) return null;
                    var result = m1Api.GetLogData(logInfo);
                    if (result.Item1 && result.Item2.Code == ResponseCode.CodeId.Success)
                    {
                        return result.Item4;
                    }
                }
                catch (Exception ex)
                {
                    _logger.DebugFormat("Error while trying to get log data: {0}", ex.Message);
                    _logger.DebugFormat("{0} more attempts remain", retries);
                }
            }
            return null;
        }

        /// <summary>
        /// With retries 3 the log shows attempts 1, 2, 3: after the first decrement retries is 2,
        /// and oldRetry - retries is 1.
        /// </summary>
        private IM1Api Connect(CancellationToken cancelToken, int retries)
        {
            var oldRetry = retries;
            while (retries-- > 0)
            {
                try
                {
                    // The cancellation exception is thrown inside the try, so it is caught and
                    // logged like a connect failure, and the loop goes through its remaining
                    // attempts before returning null.
                    cancelToken.ThrowIfCancellationRequested();
                    _logger.InfoFormat("Attempt {0} to connect to log service", oldRetry - retries);
                    var m1Api = _m1ApiFactory.Create(_info.AddressAsLong, "SPP_Service", "1234", _logger);
                    if (m1Api.TryConnect())
                    {
                        return m1Api;
                    }
                    // An API whose connect fails is disposed before the next attempt; only a
                    // connected instance is returned, and the caller then owns it.
                    m1Api.Dispose();
                }
                catch (Exception ex)
                {
                    _logger.ErrorFormat("Error while connecting to bluetooth device: {0}", ex.Message);
                }
            }
            return null;
        }

        private Task DownloadLog(CancellationToken cancelToken)
        {
            return new Task(() =>
            {
                // Null covers both exhausted attempts and cancellation, and both are reported as
                // CouldNotConnectException.
                var m1Api = Connect(cancelToken, 3);

                if (m1Api == null)
                {
                    _errorAction(this, new CouldNotConnectException());
                    return;
                }

                // using disposes the connection on every return path below, including the early
                // error returns.
                using (m1Api)
                {
                    if (cancelToken.IsCancellationRequested)
                    {
                        _errorAction(this, new OperationCanceledException());
                        return;
                    }

                    var logInfo = GetLogInfo(m1Api, RETRIES, cancelToken);

                    // Checked before the null test so that a cancelled GetLogInfo is reported as
                    // cancellation, not as missing log info.
                    if (cancelToken.IsCancellationRequested)
                    {
                        _errorAction(this, new OperationCanceledException());
                        return;
                    }

                    if (logInfo == null)
                    {
                        _errorAction(this, new Exception("Could not get log info from device"));
                        return;
                    }

                    // The info callback always comes before any data callback, so a consumer can
                    // read Size first.
                    _logInfoReceived(this, new DataLogInfoWrapper(logInfo));

                    // Block numbers count requests from 0 in the order sent, independent of their
                    // offsets.
                    uint blockNumber = 0;
                    foreach (var eventLogDataRequest in GetEventLogDataRequests(logInfo))
                    {
                        if (cancelToken.IsCancellationRequested)
                        {
                            _errorAction(this, new OperationCanceledException());
                            return;
                        }
                        var logDataBlock = GetLogData(m1Api, eventLogDataRequest, RETRIES, cancelToken);
                        if (logDataBlock == null)
                        {
                            _errorAction(this, new Exception("Could not get logDataBlock starting at " + eventLogDataRequest.offset));
                            return;
                        }
                        _logDataReceived(this, new DataLogDataWrapper(blockNumber, logDataBlock.data));
                        blockNumber++;
                    }

                    _completedAction(this);

                }
            });
        }

        /// <summary>
        /// Splits the log into consecutive requests of at most 200. Size 450 gives offsets 0, 200
        /// and 400 with counts 200, 200 and 50. Size 0 gives an empty list, so DownloadLog goes
        /// straight from the info callback to completion.
        /// </summary>
        private List<EventLogData> GetEventLogDataRequests(EventLogInfo logInfo)
        {
            var result = new List<EventLogData>();
            // The step Math.Min(size - i, 200) equals the count below, so the last request ends
            // exactly at size and the uint index never passes it.
            for (uint i = 0; i < logInfo.size; i += Math.Min(logInfo.size - i, 200))
            {
                var count = logInfo.size - i >= 200 ? 200 : logInfo.size - i;
                result.Add(
                    new EventLogData()
                    {
                        offset = i,
                        count = count
                    });
            }

            return result;
        }

    }
}

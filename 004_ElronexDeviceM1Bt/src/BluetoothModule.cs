/*
 * Wraps the M1 API behind IBluetoothModule. The factory hands out a module built on a new
 * M1ApiFactory. Each unit request on the module goes through Run, except the log download, which
 * is handed to a separate task object. Run creates an API object for one job and disposes it when
 * the job returns or throws. Get and Check turn any non-success reply into an exception, and Run
 * routes that exception to the failure callback.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using IO.Bluetooth;
using M1.Domain;
using Elronex.Device.M1.Bt.Messages;
using ELRONEX;
using ELRONEX.Messaging;
using ELRONEX.Scba.M1;

namespace Elronex.Device.M1.Bt
{
    public class BluetoothModuleFactory : IBluetoothModuleFactory
    {
        /// <summary>
        /// Each call builds a new module, and with it a new M1ApiFactory. The module's constructor
        /// probes the radio, so IsAvailable reflects the moment the module was created.
        /// </summary>
        public IBluetoothModule GetModule()
        {
            return new BluetoothModule(new M1ApiFactory());
        }
    }

    /// <summary>
    /// The local radio and the M1 units it reaches. Every unit job runs on a pool thread: connect through the M1 API
    /// (service "SPP_Service", PIN 1234), do the requests, close; the callback gets the outcome or the exception
    /// (CouldNotConnectException when no link was made, TimeoutException when the unit did not answer).
    /// </summary>
    internal class BluetoothModule : IBluetoothModule
    {
        private const string ServiceName = "SPP_Service";
        private const string PinCode = "1234";

        private readonly IM1ApiFactory _m1ApiFactory;
        /// <summary>
        /// Handed to every API instance Run creates, and used by Run to log failed jobs.
        /// </summary>
        private readonly RedirectLogger _logger = new RedirectLogger(typeof(BluetoothModule));
        /// <summary>
        /// The discovery in progress, or null. RefreshDevicesAsync replaces it and CancelDiscovery
        /// clears it.
        /// </summary>
        private Discovery _discovery;

        public BluetoothModule(IM1ApiFactory m1ApiFactory)
        {
            _m1ApiFactory = m1ApiFactory;
            // Defaults to 30000 ms, that is 30 seconds, before ResetDeviceBlocking gives up.
            ResetTimeout = 30000;
            CheckForBluetoothModule();
        }

        public bool IsAvailable { get; private set; }

        /// <summary>Milliseconds ResetDeviceBlocking waits for the unit's answer.</summary>
        public int ResetTimeout { get; set; }

        /// <summary>
        /// Re-reads whether a local radio exists and stores the result. The constructor calls it
        /// once; later calls refresh IsAvailable.
        /// </summary>
        public bool CheckForBluetoothModule()
        {
            IsAvailable = LocalRadio.Exists();
            return IsAvailable;
        }

        public void RefreshDevicesAsync(Action<IBluetoothDeviceInfo> deviceFoundCallback, Action<IEnumerable<IBluetoothDeviceInfo>, Exception> completedCallback, string serviceFilter = null)
        {
            // The previous discovery is cancelled first, so only the newest one is held in
            // _discovery.
            CancelDiscovery();
            _discovery = new Discovery(deviceFoundCallback, completedCallback, serviceFilter, _logger);
            _discovery.Start(255, false, true, true, false);
        }

        public void CancelDiscovery()
        {
            var discovery = _discovery;
            // The field is cleared before Cancel, so a second call finds null and does not cancel
            // the same discovery again.
            _discovery = null;
            if (discovery != null)
            {
                discovery.Cancel();
            }
        }

        public void DownloadConfigFromDeviceAsync(IBluetoothDeviceInfo info, Action<bool, SystemConfiguration, UtcTimeUnix, int, double, Exception> completed)
        {
            // The unit's configuration has no field for hours under pressure or a separate system pressure alarm:
            // both come back 0, which the caller reads as "use the configured LED alarm".
            Run(info.AddressAsLong, api =>
            {
                // Settings are read before the time. If either reply fails, Get throws and the
                // failure callback runs instead of completed.
                var config = Get(api.GetSettings());
                var time = Get(api.GetTime());
                completed(true, config, time, 0, 0, null);
            }, e => completed(false, null, null, 0, 0, e));
        }

        public void UploadConfigToDeviceAsync(IBluetoothDeviceInfo info, SystemConfiguration config, UtcTimeUnix utcTimeUnix, int hoursUnderPressure, double systemPressureAlarm, Action<bool, Exception> completed)
        {
            Run(info.AddressAsLong, api =>
            {
                // Settings are written before the time. A refused settings write throws before
                // SetTime, so the unit's clock stays unchanged.
                Check(api.SetSettings(config).Item1);
                Check(api.SetTime(utcTimeUnix).Item1);
                completed(true, null);
            }, e => completed(false, e));
        }

        public void UploadSettingToDeviceAsync(ulong addressAsLong, M1StorageAccessWriteRequest storageAccess, Action<bool, Exception> completed)
        {
            Run((long)addressAsLong, api =>
            {
                // The main request goes first, then each additional setting in order. The first
                // refusal stops the rest, and earlier writes stay on the unit.
                Check(api.SetStorgeAccessData(storageAccess).Item1);
                foreach (var setting in storageAccess.AdditionalSettings)
                {
                    Check(api.SetStorgeAccessData(setting).Item1);
                }
                completed(true, null);
            }, e => completed(false, e));
        }

        public void DownloadDeviceInfoFromDeviceAsync(IBluetoothDeviceInfo info, M1BluetoothDeviceInfoExtendedRequest.RequestedDeviceInfo requestedDeviceInfo, Action<bool, DeviceInfo, ExtendedDeviceInfo, Exception> completed)
        {
            Run(info.AddressAsLong, api =>
            {
                DeviceInfo deviceInfo = null;
                ExtendedDeviceInfo extendedDeviceInfo = null;
                // OnlyDeviceInfo skips the extended query and OnlyExtendedDeviceInfo skips the
                // basic one. Any other value asks for both. A skipped part reaches completed as
                // null.
                if (requestedDeviceInfo != M1BluetoothDeviceInfoExtendedRequest.RequestedDeviceInfo.OnlyExtendedDeviceInfo)
                {
                    deviceInfo = Get(api.GetDeviceInfo());
                }
                if (requestedDeviceInfo != M1BluetoothDeviceInfoExtendedRequest.RequestedDeviceInfo.OnlyDeviceInfo)
                {
                    extendedDeviceInfo = Get(api.GetExtendedDeviceInfo());
                }
                completed(true, deviceInfo, extendedDeviceInfo, null);
            }, e => completed(false, null, null, e));
        }

        public void SetTimeAsync(IBluetoothDeviceInfo info, Action<bool, Exception> completed)
        {
            Run(info.AddressAsLong, api =>
            {
                // Seconds since the Unix epoch from the host clock, cast to uint. The fraction is
                // dropped, so 1.7 s past a whole second gives that whole second.
                var now = new UtcTimeUnix { time = (uint)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds };
                Check(api.SetTime(now).Item1);
                completed(true, null);
            }, e => completed(false, e));
        }

        public ITask DownloadLogTask(IBluetoothDeviceInfo info, Guid taskId, Action<ITask, IDataLogInfo> logInfoReceived, Action<ITask, IDataLogData> logDataReceived, Action<ITask, Exception> error, Action<ITask> completed)
        {
            // The task receives the factory itself, not a connection from Run.
            return new LogDownloaderTask(_m1ApiFactory, info, taskId, logInfoReceived, logDataReceived, error, completed);
        }

        public void ResetDeviceAsync(IBluetoothDeviceInfo info, Action<bool> completed)
        {
            Run(info.AddressAsLong, api =>
            {
                Check(api.ResetM1().Item1);
                // The failure path passes only false; Run logs a thrown exception, but the
                // exception is not handed on.
                completed(true);
            }, e => completed(false));
        }

        /// <summary>
        /// Blocks the calling thread on the event until the pool thread running the reset signals
        /// it or ResetTimeout passes.
        /// </summary>
        public bool ResetDeviceBlocking(IBluetoothDeviceInfo info)
        {
            var passed = false;
            using (var done = new ManualResetEvent(false))
            {
                ResetDeviceAsync(info, result =>
                {
                    passed = result;
                    done.Set();
                });
                // Returns true only if the callback arrives within ResetTimeout and reports
                // success. On timeout it returns false, even if the reset succeeds later.
                return done.WaitOne(ResetTimeout) && passed;
            }
        }

        public void ResetServiceTimeAsync(IBluetoothDeviceInfo info, Action<bool, Exception> completed)
        {
            Run(info.AddressAsLong, api =>
            {
                Check(api.ResetM1ServiceTime().Item1);
                completed(true, null);
            }, e => completed(false, e));
        }

        /// <summary>
        /// Queues the work and returns at once. A failed TryConnect yields CouldNotConnectException
        /// without anything being thrown. Anything thrown by Create, TryConnect, the job or
        /// disposing the API goes through the catch.
        /// </summary>
        private void Run(long address, Action<IM1Api> job, Action<Exception> failed)
        {
            ThreadPool.QueueUserWorkItem(state =>
            {
                Exception error;
                try
                {
                    var api = _m1ApiFactory.Create(address, ServiceName, PinCode, _logger);
                    using (api)
                    {
                        if (!api.TryConnect())
                        {
                            error = new CouldNotConnectException();
                        }
                        else
                        {
                            job(api);
                            // Returning skips the failure callback; the using block still disposes
                            // the API.
                            return;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // M1Base wraps a timeout in a plain exception; the callers tell timeouts apart by type.
                    error = ex.InnerException is TimeoutException ? ex.InnerException : ex;
                    // Only thrown errors are logged. A failed connect reaches the failure callback
                    // without a log line.
                    _logger.ErrorFormat("Bluetooth job for {0:X} failed: {1}", address, error.Message);
                }
                // error is set on both paths that reach this line: the no-connect branch and the
                // catch.
                failed(error);
            });
        }

        /// <summary>
        /// The reply's first item is the response code and its fourth is the payload. A success
        /// reply with a null payload also counts as a failure.
        /// </summary>
        private static T Get<T>(Tuple<ResponseCode, LinkMessage, QueryResult, T> reply) where T : class
        {
            Check(reply.Item1);
            if (reply.Item4 == null)
            {
                throw new InvalidOperationException("The unit answered without data.");
            }
            return reply.Item4;
        }

        private static void Check(ResponseCode code)
        {
            // Any code other than Success throws, not only error codes.
            if (code.Code != ResponseCode.CodeId.Success)
            {
                throw new InvalidOperationException("The unit refused the request.");
            }
        }
    }
}

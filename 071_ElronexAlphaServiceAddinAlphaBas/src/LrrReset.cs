/*
 * Watches the serial receive path and stops, then restarts, the LRR through a GPIO value file when
 * data dries up. Update runs on every poll. After TimeoutInMilliseconds without data it writes '0'
 * and records the stop time. Once RestartTimeoutInMilliseconds has passed since the stop, it
 * writes '1' and clears both timestamps, so watching resumes only after new data arrives.
 */
using System;
using Elronex.Library;
using Elronex.Library.Extensions;
using NLog;

namespace Elronex.AlphaService.Addin.AlphaBase
{
    class LrrReset
    {
        /// <summary>
        /// A Linux sysfs GPIO value file: writing ASCII '0' or '1' drives the line low or high.
        /// </summary>
        private const string FILENAME = "/sys/class/gpio/gpio61/value";
        private const byte STOP_FLAG = (byte)'0';
        private const byte START_FLAG = (byte)'1';

        private readonly int TimeoutInMilliseconds;
        private readonly int RestartTimeoutInMilliseconds;

        private static readonly Logger Logger = NLogManager.GetLogger(typeof(SerialPortDiscovery));

        /// <summary>
        /// Null until the first non-empty receive, so no stop can happen before any data has
        /// arrived.
        /// </summary>
        private DateTime? _dataReceivedAt;
        private DateTime? _stoppedAt;

        public LrrReset(SerialPortSettings settings)
        {
            TimeoutInMilliseconds = settings.TimeoutInMilliseconds;
            RestartTimeoutInMilliseconds = settings.RestartTimeoutInMilliseconds;
            Logger.Trace(string.Format("Starting lrr reset helper with timeout {0}ms and restart after {1}ms", TimeoutInMilliseconds, RestartTimeoutInMilliseconds));
        }

        public void Update(int receivedDataLength)
        {
            // While the LRR is stopped, polls only drive the restart check, and received data is
            // not recorded.
            if (IsLrrStopped)
            {
                StartLrr();
                return;
            }

            if (receivedDataLength > 0)
            {
                _dataReceivedAt = DateTime.Now;
            }

            // Example with the default 10000 and 1000 ms: data arrives at 0 s and empty polls
            // follow. The first poll after 10 s writes '0', and the first poll at least 1 s later
            // writes '1'.
            if (!IsLrrStopped && IsTimedout(_dataReceivedAt, TimeoutInMilliseconds))
            {
                StopLrr();
            }
        }

        private bool IsLrrStopped
        {
            get { return _stoppedAt.HasValue; }
        }

        private void StopLrr()
        {
            Logger.Warn(string.Format("Timeout on receiving data over LRR (no data since {0} seconds). Stopping LRR now.", (DateTime.Now - _dataReceivedAt.Value).TotalSeconds));
            WriteToFile(STOP_FLAG);
            _stoppedAt = DateTime.Now;
        }

        private void StartLrr()
        {
            if (IsTimedout(_stoppedAt, RestartTimeoutInMilliseconds))
            {
                Logger.Info("Restarting LRR now");
                WriteToFile(START_FLAG);
                _stoppedAt = null;
                _dataReceivedAt = null;
            }
        }

        private bool IsTimedout(DateTime? dateTime, int timeoutInMilliseconds)
        {
            return dateTime.HasValue && dateTime.Value.IsOlderThan(timeoutInMilliseconds);
        }

        /// <summary>
        /// Failures are only logged, so StopLrr and StartLrr update their timestamps even when the
        /// write failed. The method is virtual, so subclasses can replace the file access.
        /// </summary>
        protected virtual void WriteToFile(byte byteToWrite)
        {
            try
            {
                using (var fileStream = new System.IO.FileStream(
                                            FILENAME,
                                            System.IO.FileMode.OpenOrCreate,
                                            System.IO.FileAccess.Write))
                {
                    fileStream.WriteByte(byteToWrite);
                }
            }
            catch (Exception ex)
            {
                Logger.ErrorException("Error writing file /sys/class/gpio/gpio61/value: " + ex.Message, ex);
            }
        }
    }
}
